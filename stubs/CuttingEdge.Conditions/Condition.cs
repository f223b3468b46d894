// Stand-in for the CuttingEdge.Conditions package, which the package registry does not serve.
// Holds only the members that PlaylistCopy calls.
using System;

namespace CuttingEdge.Conditions
{
	/// <summary>
	/// Entry point for argument checks.
	/// </summary>
	public static class Condition
	{
		public static ConditionValidator<T> Requires<T>(T value, string argumentName)
		{
			return new ConditionValidator<T>(value, argumentName);
		}
	}

	/// <summary>
	/// An argument's value and name, checked by the extension methods below.
	/// </summary>
	public class ConditionValidator<T>
	{
		public readonly T Value;

		public readonly string ArgumentName;

		public ConditionValidator(T value, string argumentName)
		{
			this.Value = value;
			this.ArgumentName = argumentName;
		}
	}

	public static class ValidatorExtensions
	{
		/// <summary>
		/// Throws ArgumentNullException naming the argument when its value is null.
		/// </summary>
		public static ConditionValidator<T> IsNotNull<T>(this ConditionValidator<T> validator) where T : class
		{
			if (validator.Value == null)
			{
				throw new ArgumentNullException(validator.ArgumentName);
			}

			return validator;
		}

		/// <summary>
		/// Throws ArgumentNullException when the value is null and ArgumentException when it is
		/// empty or whitespace, both naming the argument.
		/// </summary>
		public static ConditionValidator<string> IsNotNullOrWhiteSpace(this ConditionValidator<string> validator)
		{
			validator.IsNotNull();

			if (string.IsNullOrWhiteSpace(validator.Value))
			{
				throw new ArgumentException("The value must not be empty or whitespace.", validator.ArgumentName);
			}

			return validator;
		}
	}
}
