/*
 * Groups postfix strings by the element they belong to: custom actions, object properties, wizard
 * pages and wizard page groups. The CustomAction values come from nameof, so each equals its
 * member name. ObjectProperty and WizardPageGroup use shortened spellings such as "Msg" and
 * "Desc".
 */
namespace SolveLix.CodeCruiser.Export.Data.Resources
{
	public static class ResourcesPostfixes
	{
		public static class CustomAction
		{
			public const string WaitMessage = nameof(WaitMessage);
			public const string ConfirmationMessage = nameof(ConfirmationMessage);
		}

		public static class ObjectProperty
		{
			public const string RequiredMessage = "RequiredMsg";
			public const string UniqueMessage = "UniqueMsg";
			public const string RegexValidationMessage = "RegexValidationMsg";
		}

		public static class WizardPage
		{
			public const string BannerTitle = "BannerTitle";
			public const string BannerDescription = "BannerDescription";
		}

		public static class WizardPageGroup
		{
			public const string Description = "Desc";
		}
	}
}
