using System;

namespace BusinessFramework.Contracts.Utils.Localization
{
    /// <summary>
    /// Localizes enums using provided method.
    /// Implementation accures the cache of enums and localized values
    /// </summary>
    /// <typeparam name="TEnum">type of input enum</typeparam>
    public sealed class EnumLocalizer<TEnum> : CachedLocalizer<TEnum, string>
    {
        private readonly Func<TEnum, string> m_method;

        /// <summary>
        /// Runs once per closed type; a non-enum TEnum fails on first use with a
        /// TypeInitializationException wrapping this one.
        /// </summary>
        static EnumLocalizer()
        {
            if (!typeof (TEnum).IsEnum)
                throw new NotSupportedException("Class type parameter is incorrect. Type must be enum");
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="method">method to localize enums</param>
        public EnumLocalizer(Func<TEnum, string> method)
        {
            m_method = method;
            if (method == null)
                throw new ArgumentNullException("method");
        }

        /// <summary>
        /// This method was added for full localization enums unit test.
        /// WARNING: this method will fail if localization of any enum member will be failed.
        /// Method excludes default value of every enum.
        /// </summary>
        public void UnitTestCheck()
        {
            // Skips the member equal to default(TEnum), the value 0.
            UnitTestCheck(true);
        }

        /// <summary>
        /// This method was added for full localization enums unit test.
        /// WARNING: this method will fail if localization of any enum member will be failed.
        /// </summary>
        /// <param name="excludeDefaultValue">If true do not localize the zero item (default value).</param>
        public void UnitTestCheck(bool excludeDefaultValue)
        {
            // Calls the method directly, bypassing the cache and the fallback, so the first
            // failing member throws to the caller.
            foreach (TEnum value in Enum.GetValues(typeof (TEnum)))
            {
                if (excludeDefaultValue)
                {
                    var val = value;
                    // Every member whose value is 0 is skipped, including aliases that share it.
                    if (val.Equals(default(TEnum)))
                        continue;
                }
                m_method(value);
            }
        }

        protected override string GetLocalizedItem(TEnum value)
        {
            // Any exception falls back to the member name, or the number for an undefined value,
            // so this never throws.
            try
            {
                return m_method(value);
            }
            catch
            {
                return value.ToString();
            }
        }
    }
}
