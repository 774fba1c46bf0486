/*
 * Gives every property of each name in DomainObjectKeys its own integer key, grouped in one nested
 * abstract class per name. A caller writes DomainObjectPropertyKeys.Tariff.Name the same way it
 * writes DomainObjectKeys.Tariff. Within each group the values rise in declaration order. They sit
 * strictly between the group's parent key and the next parent key, so no number repeats across the
 * two classes. For example, Tariff is 292, its properties run from 296 to 305, and BuildOption
 * follows at 308. Nothing is computed; every value is a plain const field compiled into the code
 * that reads it.
 */
namespace SolveLix.CodeCruiser.Service.Client.Contracts
{
	/// <summary>
	/// Holds no members of its own. The 49 nested classes mirror the 49 constants of
	/// DomainObjectKeys, name for name and in the same order.
	/// </summary>
	public abstract class DomainObjectPropertyKeys
	{
		/// <summary>
		/// Keys 33 to 42 leave 34, 37, 38 and 41 unused. Property keys are therefore not
		/// consecutive and cannot be derived by adding an offset to the parent key 29.
		/// </summary>
		public abstract class TariffPrice
		{
			public const int Id = 33;
			public const int CurrencyId = 35;
			public const int DefaultPaymentAgentId = 36;
			public const int PeriodId = 39;
			public const int Price = 40;
			public const int TariffId = 42;
		}

		public abstract class BuilderLease
		{
			public const int Id = 50;
			public const int AcquisitionTime = 51;
			public const int ExpirationTime = 52;
			public const int HolderId = 53;
			public const int RowVersion = 54;
		}

		/// <summary>
		/// This group holds just Id and Name, as do PaymentAgent, TicketStatus, BuildOption,
		/// PaymentStatus, BuildTaskStage, BuildTaskStatus, Region, Unit and ApplyPromo.
		/// </summary>
		public abstract class Currency
		{
			public const int Id = 59;
			public const int Name = 60;
		}

		/// <summary>
		/// The largest of the groups that come before the query names: 21 keys from 65 to 95 under
		/// parent key 61, with skipped numbers such as 68 to 74.
		/// </summary>
		public abstract class BuildTask
		{
			public const int Id = 65;
			public const int AndroidHybridBuildOptionId = 66;
			public const int AzureResourceGroup = 67;
			public const int BuildTaskStageId = 75;
			public const int BuildTaskStatusId = 77;
			public const int CreateDate = 78;
			public const int CRUDTests = 79;
			public const int CustomCodeFileId = 80;
			public const int EndDate = 81;
			public const int GeneratedFileId = 82;
			public const int LinuxHybridBuildOptionId = 83;
			public const int Preview = 84;
			public const int PreviewURL = 85;
			public const int ProjectFileId = 86;
			public const int ServerBuildOptionId = 87;
			public const int StartDate = 88;
			public const int UserId = 90;
			public const int UserTariffId = 92;
			public const int WebBuildOptionId = 93;
			public const int WinBuildOptionId = 94;
			public const int WinHybridBuildOptionId = 95;
		}

		public abstract class Period
		{
			public const int Id = 100;
			public const int Days = 101;
			public const int Months = 102;
			public const int Name = 103;
			public const int Years = 104;
		}

		public abstract class SysResetPasswordToken
		{
			public const int Id = 109;
			public const int IsExecuted = 110;
			public const int Token = 112;
			public const int UserId = 113;
			public const int ValidFrom = 114;
		}

		/// <summary>
		/// Keys 125 to 131 skip 130, so OwnerUserID at 131 is not Name plus one.
		/// </summary>
		public abstract class SysRole
		{
			public const int Id = 125;
			public const int Description = 126;
			public const int IsOwnByUser = 127;
			public const int IsSystem = 128;
			public const int Name = 129;
			public const int OwnerUserID = 131;
		}

		public abstract class UserTariff
		{
			public const int Id = 137;
			public const int Comment = 139;
			public const int DueDate = 140;
			public const int IsCanceled = 141;
			public const int IsOutdated = 142;
			public const int IsPayed = 143;
			public const int StartDate = 145;
			public const int TariffPriceId = 148;
			public const int TariffPromoId = 150;
			public const int UserId = 152;
		}

		/// <summary>
		/// SysUser goes from Id 157 to AccountName 158 and then to 160, leaving 159 unused. From
		/// 160 its keys run without a gap up to 170.
		/// </summary>
		public abstract class SysUser
		{
			public const int Id = 157;
			public const int AccountName = 158;
			public const int CreateDate = 160;
			public const int DeactivationDate = 161;
			public const int Description = 162;
			public const int DisplayName = 163;
			public const int EMail = 164;
			public const int EmailToken = 165;
			public const int FullAccess = 166;
			public const int IsAnonymous = 167;
			public const int IsDeactivated = 168;
			public const int IsEmailConfirmed = 169;
			public const int IsSystemUser = 170;
		}

		public abstract class TicketComment
		{
			public const int Id = 178;
			public const int AuthorUserId = 179;
			public const int CreateDate = 180;
			public const int Description = 181;
			public const int FileId = 182;
			public const int IsRead = 183;
			public const int TargetStatusId = 185;
			public const int TicketId = 187;
			public const int TimeSpent = 189;
			public const int UserTariffId = 191;
		}

		public abstract class SysRolePermission
		{
			public const int Id = 196;
			public const int PermissionId = 197;
			public const int RoleId = 198;
		}

		public abstract class Feature
		{
			public const int Id = 205;
			public const int Description = 206;
			public const int Name = 207;
		}

		public abstract class PaymentAgent
		{
			public const int Id = 212;
			public const int Name = 213;
		}

		/// <summary>
		/// The only group without an Id key. Its six keys still rise one by one from 218 to 223.
		/// </summary>
		public abstract class SysOperationLock
		{
			public const int OperationName = 218;
			public const int OperationContext = 219;
			public const int AquiredTime = 220;
			public const int ExpirationTime = 221;
			public const int MachineName = 222;
			public const int ProcessId = 223;
		}

		public abstract class TariffFeature
		{
			public const int Id = 230;
			public const int FeatureId = 232;
			public const int Quantity = 233;
			public const int TariffId = 235;
			public const int UnitId = 237;
		}

		public abstract class SysUserRole
		{
			public const int Id = 242;
			public const int RoleId = 243;
			public const int UserId = 246;
		}

		public abstract class SysPermission
		{
			public const int Id = 251;
			public const int CodeName = 252;
			public const int Description = 253;
			public const int DisplayName = 254;
			public const int Guid = 255;
			public const int ObjectId = 256;
			public const int Type = 259;
		}

		public abstract class TicketStatus
		{
			public const int Id = 264;
			public const int Name = 265;
		}

		/// <summary>
		/// Jumps from StringValue at 272 to UserId at 275, leaving two unused numbers inside the
		/// group.
		/// </summary>
		public abstract class SysSetting
		{
			public const int Id = 270;
			public const int SettingPropertyId = 271;
			public const int StringValue = 272;
			public const int UserId = 275;
		}

		public abstract class TariffPromo
		{
			public const int Id = 280;
			public const int Code = 281;
			public const int Comment = 282;
			public const int CreateDate = 283;
			public const int IsActive = 284;
			public const int TariffPriceId = 286;
		}

		public abstract class Tariff
		{
			public const int Id = 296;
			public const int EndDate = 297;
			public const int IsArchived = 299;
			public const int IsOptional = 300;
			public const int Name = 301;
			public const int OptionalForTariffId = 302;
			public const int RegionId = 304;
			public const int StartDate = 305;
		}

		public abstract class BuildOption
		{
			public const int Id = 312;
			public const int Name = 313;
		}

		public abstract class PaymentStatus
		{
			public const int Id = 326;
			public const int Name = 327;
		}

		public abstract class BuildTaskStage
		{
			public const int Id = 337;
			public const int Name = 338;
		}

		public abstract class SysSettingProperty
		{
			public const int Id = 343;
			public const int DefaultType = 344;
			public const int Description = 345;
			public const int GroupName = 346;
			public const int IsManaged = 347;
			public const int IsOverridable = 348;
			public const int Name = 349;
			public const int UIEditorType = 350;
		}

		/// <summary>
		/// Ticket has AssemblaNumber and CreateDate but no Description key, while TicketQuery adds
		/// Description at 570. Names the two groups share have unrelated values, for example
		/// CreateDate is 357 here and 569 there.
		/// </summary>
		public abstract class Ticket
		{
			public const int Id = 355;
			public const int AssemblaNumber = 356;
			public const int CreateDate = 357;
			public const int TicketStatusId = 360;
			public const int UserId = 361;
		}

		public abstract class BuildTaskStatus
		{
			public const int Id = 366;
			public const int Name = 367;
		}

		public abstract class Region
		{
			public const int Id = 376;
			public const int Name = 377;
		}

		public abstract class Payment
		{
			public const int Id = 382;
			public const int Amount = 383;
			public const int CreateDate = 384;
			public const int PaymentAgentId = 386;
			public const int PaymentDate = 387;
			public const int PaymentStatusId = 389;
			public const int UserTariffId = 391;
		}

		public abstract class Unit
		{
			public const int Id = 396;
			public const int Name = 397;
		}

		/// <summary>
		/// From this group to the end, each group's keys are consecutive with no gaps. The same
		/// property name gets different numbers in different groups: AuthorUserId is 179 under
		/// TicketComment and 400 here. A key therefore identifies one group's property, never a
		/// bare name.
		/// </summary>
		public abstract class TicketCommentQuery
		{
			public const int Id = 399;
			public const int AuthorUserId = 400;
			public const int CreateDate = 401;
			public const int Description = 402;
			public const int FileId = 403;
			public const int SysUser_AccountName = 404;
			public const int SysUser_Description = 405;
			public const int SysUser_EMail = 406;
			public const int TargetStatusId = 407;
			public const int Ticket_UserId = 408;
			public const int TicketId = 409;
			public const int TicketStatus_Name = 410;
			public const int TimeSpent = 411;
		}

		public abstract class ApplyPromo
		{
			public const int Id = 414;
			public const int Name = 415;
		}

		/// <summary>
		/// Names joined by underscores, like SysRole_SysRolePermissions_SysPermission_CodeName, are
		/// single constant names. The value 419 is independent of SysPermission.CodeName at 252,
		/// even though the parts repeat other group names.
		/// </summary>
		public abstract class SupportTeamQuery
		{
			public const int Id = 417;
			public const int RoleId = 418;
			public const int SysRole_SysRolePermissions_SysPermission_CodeName = 419;
			public const int SysUser_AccountName = 420;
			public const int SysUser_EMail = 421;
			public const int UserId = 422;
		}

		/// <summary>
		/// Builds and PayedAmount have no counterpart in the SysUser group. This group's keys are
		/// separate from SysUser's, for example AccountName is 425 here and 158 there, so code
		/// keyed on one will not match the other.
		/// </summary>
		public abstract class UserQuery
		{
			public const int Id = 424;
			public const int AccountName = 425;
			public const int Builds = 426;
			public const int CreateDate = 427;
			public const int Description = 428;
			public const int EMail = 429;
			public const int IsDeactivated = 430;
			public const int IsEmailConfirmed = 431;
			public const int PayedAmount = 432;
		}

		public abstract class TariffOptionQuery
		{
			public const int Id = 435;
			public const int ActiveTariffId = 436;
			public const int OptionTariffId = 437;
		}

		/// <summary>
		/// Holds 23 keys from 440 to 462, the largest query group after UserBuildTaskQuery. Its
		/// first key is two above its parent 438, leaving 439 unused.
		/// </summary>
		public abstract class UserTariffQuery
		{
			public const int Id = 440;
			public const int Comment = 441;
			public const int DefaultPaymentAgentId = 442;
			public const int DueDate = 443;
			public const int IsActive = 444;
			public const int IsArchived = 445;
			public const int IsCanceled = 446;
			public const int IsCurrentUser = 447;
			public const int IsOutdated = 448;
			public const int IsPayed = 449;
			public const int MyPrice = 450;
			public const int PayedPrice = 451;
			public const int StartDate = 452;
			public const int SysUser_AccountName = 453;
			public const int SysUser_Description = 454;
			public const int SysUser_EMail = 455;
			public const int Tariff_IsOptional = 456;
			public const int Tariff_Name = 457;
			public const int TariffId = 458;
			public const int TariffPriceId = 459;
			public const int TariffPromo_Code = 460;
			public const int TariffPromoId = 461;
			public const int UserId = 462;
		}

		/// <summary>
		/// Keys run back to back from 464, directly after the parent key 463, up to 477, and
		/// UserRoleQuery takes 478. Adding a property here therefore cannot keep the rising,
		/// between-parents pattern without renumbering neighbouring keys.
		/// </summary>
		public abstract class PaymentQuery
		{
			public const int Id = 464;
			public const int Amount = 465;
			public const int CreateDate = 466;
			public const int PaymentAgent_Name = 467;
			public const int PaymentAgentId = 468;
			public const int PaymentDate = 469;
			public const int PaymentStatus_Name = 470;
			public const int PaymentStatusId = 471;
			public const int UserTariff_SysUser_AccountName = 472;
			public const int UserTariff_SysUser_Description = 473;
			public const int UserTariff_SysUser_EMail = 474;
			public const int UserTariff_UserId = 475;
			public const int UserTariffId = 476;
			public const int YearMonth = 477;
		}

		/// <summary>
		/// Starts at 482, leaving 479 to 481 unused after the parent key 478.
		/// </summary>
		public abstract class UserRoleQuery
		{
			public const int Id = 482;
			public const int RoleId = 483;
			public const int SysRole_Description = 484;
			public const int SysRole_IsOwnByUser = 485;
			public const int SysRole_Name = 486;
			public const int UserId = 487;
		}

		/// <summary>
		/// PeriodAndPrice at 493 and TariffPeriodAndPrice at 498 have no same-named key in the
		/// TariffPrice group. That group's Price is 40, not this group's 495.
		/// </summary>
		public abstract class TariffPriceQuery
		{
			public const int Id = 489;
			public const int Currency_Name = 490;
			public const int PaymentAgent_Name = 491;
			public const int Period_Name = 492;
			public const int PeriodAndPrice = 493;
			public const int PeriodId = 494;
			public const int Price = 495;
			public const int Tariff_Name = 496;
			public const int TariffId = 497;
			public const int TariffPeriodAndPrice = 498;
		}

		public abstract class PromoQuery
		{
			public const int Id = 500;
			public const int Code = 501;
			public const int Comment = 502;
			public const int CreateDate = 503;
			public const int IsActive = 504;
			public const int SubscriptionsCount = 505;
			public const int TariffPrice_Period_Name = 506;
			public const int TariffPrice_Tariff_Name = 507;
			public const int TariffPriceId = 508;
		}

		/// <summary>
		/// Month, MonthName, Year and YearMonth are separate keys: 511, 512, 515 and 516.
		/// PaymentByMonthQuery has the same set of names, except that it has Amount where this
		/// group has PayedBuilds and UnpayedBuilds.
		/// </summary>
		public abstract class BuildsByMonthQuery
		{
			public const int Id = 510;
			public const int Month = 511;
			public const int MonthName = 512;
			public const int PayedBuilds = 513;
			public const int UnpayedBuilds = 514;
			public const int Year = 515;
			public const int YearMonth = 516;
		}

		/// <summary>
		/// Keys 518 to 530 follow the parent 517 with no gap. Tariff_TariffFeatures_Quantity at 528
		/// and TariffFeature.Quantity at 233 are separate keys despite the shared ending.
		/// </summary>
		public abstract class UserTariffFeatureQuery
		{
			public const int Id = 518;
			public const int IsActive = 519;
			public const int IsCurrentUser = 520;
			public const int Leftover = 521;
			public const int Limitations = 522;
			public const int Message = 523;
			public const int Tariff_IsOptional = 524;
			public const int Tariff_TariffFeatures_Feature_Description = 525;
			public const int Tariff_TariffFeatures_Feature_Name = 526;
			public const int Tariff_TariffFeatures_FeatureId = 527;
			public const int Tariff_TariffFeatures_Quantity = 528;
			public const int TariffId = 529;
			public const int UserId = 530;
		}

		public abstract class PaymentByMonthQuery
		{
			public const int Id = 532;
			public const int Amount = 533;
			public const int Month = 534;
			public const int MonthName = 535;
			public const int Year = 536;
			public const int YearMonth = 537;
		}

		/// <summary>
		/// Starts at 540, leaving 539 unused after the parent key. The numbered fields Identity1 to
		/// Identity3 and Purpose1 to Purpose3 each get their own consecutive keys: 545 to 547 and
		/// 550 to 552.
		/// </summary>
		public abstract class LeadQuery
		{
			public const int Id = 540;
			public const int Comment = 541;
			public const int Company = 542;
			public const int Email = 543;
			public const int FirstName = 544;
			public const int Identity1 = 545;
			public const int Identity2 = 546;
			public const int Identity3 = 547;
			public const int LastName = 548;
			public const int Phone = 549;
			public const int Purpose1 = 550;
			public const int Purpose2 = 551;
			public const int Purpose3 = 552;
			public const int Subscribe = 553;
		}

		public abstract class RolePermissionQuery
		{
			public const int Id = 558;
			public const int PermissionId = 559;
			public const int RoleId = 560;
			public const int SysPermission_Description = 561;
			public const int SysPermission_DisplayName = 562;
			public const int SysRole_Description = 563;
			public const int SysRole_IsOwnByUser = 564;
			public const int SysRole_Name = 565;
		}

		public abstract class TicketQuery
		{
			public const int Id = 567;
			public const int AssemblaNumber = 568;
			public const int CreateDate = 569;
			public const int Description = 570;
			public const int SysUser_AccountName = 571;
			public const int SysUser_Description = 572;
			public const int SysUser_EMail = 573;
			public const int TicketStatus_Name = 574;
			public const int TicketStatusId = 575;
			public const int UserId = 576;
		}

		/// <summary>
		/// The largest group, with 27 consecutive keys from 578 to 604. It ends one below
		/// TariffFeatureQuery at 605, so it has no free number to grow in place either.
		/// </summary>
		public abstract class UserBuildTaskQuery
		{
			public const int Id = 578;
			public const int AzureResourceGroup = 579;
			public const int BuildOptionAndroidHybrid_Name = 580;
			public const int BuildOptionLinuxHybrid_Name = 581;
			public const int BuildOptionServer_Name = 582;
			public const int BuildOptionWeb_Name = 583;
			public const int BuildOptionWin_Name = 584;
			public const int BuildOptionWinHybrid_Name = 585;
			public const int BuildTaskStage_Name = 586;
			public const int BuildTaskStageId = 587;
			public const int BuildTaskStatus_Name = 588;
			public const int BuildTaskStatusId = 589;
			public const int CreateDate = 590;
			public const int CustomCodeFileId = 591;
			public const int DateDiff = 592;
			public const int EndDate = 593;
			public const int GeneratedFileId = 594;
			public const int IsCurrentUser = 595;
			public const int Preview = 596;
			public const int PreviewURL = 597;
			public const int ProjectFileId = 598;
			public const int StartDate = 599;
			public const int User_AccountName = 600;
			public const int User_Description = 601;
			public const int User_EMail = 602;
			public const int UserId = 603;
			public const int UserTariffId = 604;
		}

		public abstract class TariffFeatureQuery
		{
			public const int Id = 606;
			public const int Feature_Description = 607;
			public const int Feature_Name = 608;
			public const int Limitations = 609;
			public const int Quantity = 610;
			public const int TariffId = 611;
			public const int Unit_Name = 612;
		}

		/// <summary>
		/// The last group. Its final key, 624, is the highest number in either class, and no
		/// existing key is above it.
		/// </summary>
		public abstract class TariffQuery
		{
			public const int Id = 614;
			public const int EndDate = 615;
			public const int IsArchived = 616;
			public const int IsCurrentRegion = 617;
			public const int IsOptional = 618;
			public const int Name = 619;
			public const int OptionalForTariffId = 620;
			public const int Region_Name = 621;
			public const int RegionId = 622;
			public const int StartDate = 623;
			public const int Tariff_Name = 624;
		}
	}
}
