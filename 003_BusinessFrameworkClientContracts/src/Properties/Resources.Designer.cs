namespace BusinessFramework.Client.Contracts.Properties {
    /// <summary>
    ///   Strongly typed access to the validation messages in Resources.resx.
    /// </summary>
    internal static class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new global::System.Resources.ResourceManager("BusinessFramework.Client.Contracts.Properties.Resources", typeof(Resources).Assembly);

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>The e-mail address is not valid.</summary>
        internal static string EmailAddressFormatInvalid => ResourceManager.GetString("EmailAddressFormatInvalid", Culture);

        /// <summary>The value is too long: at most {0} characters.</summary>
        internal static string ValueIsTooLong => ResourceManager.GetString("ValueIsTooLong", Culture);

        /// <summary>The value must be unique.</summary>
        internal static string ValueMustBeUnique => ResourceManager.GetString("ValueMustBeUnique", Culture);
    }
}
