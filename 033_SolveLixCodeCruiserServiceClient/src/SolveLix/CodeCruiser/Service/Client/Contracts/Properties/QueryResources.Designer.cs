namespace SolveLix.CodeCruiser.Service.Client.Contracts.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан средством "StronglyTypedResourceBuilder"
    // с помощью такого средства, как ResGen или Visual Studio.
    // Для добавления или удаления члена измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class QueryResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal QueryResources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SolveLix.CodeCruiser.Service.Client.Contracts.Properties.QueryRe" +
                            "sources", typeof(QueryResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя типа .
        /// </summary>
        public static string TicketCommentQuery_TypeDisplayName {
            get {
                return ResourceManager.GetString("TicketCommentQuery_TypeDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id.
        /// </summary>
        public static string TicketCommentQuery_Id {
            get {
                return ResourceManager.GetString("TicketCommentQuery_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тикет.
        /// </summary>
        public static string TicketCommentQuery_TicketId {
            get {
                return ResourceManager.GetString("TicketCommentQuery_TicketId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Когда.
        /// </summary>
        public static string TicketCommentQuery_CreateDate {
            get {
                return ResourceManager.GetString("TicketCommentQuery_CreateDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Комментарий.
        /// </summary>
        public static string TicketCommentQuery_Description {
            get {
                return ResourceManager.GetString("TicketCommentQuery_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл.
        /// </summary>
        public static string TicketCommentQuery_FileId {
            get {
                return ResourceManager.GetString("TicketCommentQuery_FileId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Затраченное время.
        /// </summary>
        public static string TicketCommentQuery_TimeSpent {
            get {
                return ResourceManager.GetString("TicketCommentQuery_TimeSpent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Статус.
        /// </summary>
        public static string TicketCommentQuery_TargetStatusId {
            get {
                return ResourceManager.GetString("TicketCommentQuery_TargetStatusId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Автор.
        /// </summary>
        public static string TicketCommentQuery_AuthorUserId {
            get {
                return ResourceManager.GetString("TicketCommentQuery_AuthorUserId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Статус тикета.
        /// </summary>
        public static string TicketCommentQuery_TicketStatus_Name {
            get {
                return ResourceManager.GetString("TicketCommentQuery_TicketStatus_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заказчик.
        /// </summary>
        public static string TicketCommentQuery_Ticket_UserId {
            get {
                return ResourceManager.GetString("TicketCommentQuery_Ticket_UserId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя пользователя.
        /// </summary>
        public static string TicketCommentQuery_SysUser_AccountName {
            get {
                return ResourceManager.GetString("TicketCommentQuery_SysUser_AccountName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email.
        /// </summary>
        public static string TicketCommentQuery_SysUser_EMail {
            get {
                return ResourceManager.GetString("TicketCommentQuery_SysUser_EMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Автор комментария.
        /// </summary>
        public static string TicketCommentQuery_SysUser_Description {
            get {
                return ResourceManager.GetString("TicketCommentQuery_SysUser_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Применение промо-кода.
        /// </summary>
        public static string ApplyPromo_TypeDisplayName {
            get {
                return ResourceManager.GetString("ApplyPromo_TypeDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id.
        /// </summary>
        public static string ApplyPromo_Id {
            get {
                return ResourceManager.GetString("ApplyPromo_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название.
        /// </summary>
        public static string ApplyPromo_Name {
            get {
                return ResourceManager.GetString("ApplyPromo_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Команда поддержки.
        /// </summary>
        public static string SupportTeamQuery_TypeDisplayName {
            get {
                return ResourceManager.GetString("SupportTeamQuery_TypeDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id.
        /// </summary>
        public static string SupportTeamQuery_Id {
            get {
                return ResourceManager.GetString("SupportTeamQuery_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Команда поддержки.
        /// </summary>
        public static string SupportTeamQuery_UserId {
            get {
                return ResourceManager.GetString("SupportTeamQuery_UserId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Роль.
        /// </summary>
        public static string SupportTeamQuery_RoleId {
            get {
                return ResourceManager.GetString("SupportTeamQuery_RoleId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя пользователя.
        /// </summary>
        public static string SupportTeamQuery_SysUser_AccountName {
            get {
                return ResourceManager.GetString("SupportTeamQuery_SysUser_AccountName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email.
        /// </summary>
        public static string SupportTeamQuery_SysUser_EMail {
            get {
                return ResourceManager.GetString("SupportTeamQuery_SysUser_EMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешения.
        /// </summary>
        public static string SupportTeamQuery_SysRole_SysRolePermissions_SysPermission_CodeName {
            get {
                return ResourceManager.GetString("SupportTeamQuery_SysRole_SysRolePermissions_SysPermission_CodeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователи.
        /// </summary>
        public static string UserQuery_TypeDisplayName {
            get {
                return ResourceManager.GetString("UserQuery_TypeDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id.
        /// </summary>
        public static string UserQuery_Id {
            get {
                return ResourceManager.GetString("UserQuery_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя пользователя.
        /// </summary>
        public static string UserQuery_AccountName {
            get {
                return ResourceManager.GetString("UserQuery_AccountName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отключен.
        /// </summary>
        public static string UserQuery_IsDeactivated {
            get {
                return ResourceManager.GetString("UserQuery_IsDeactivated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email.
        /// </summary>
        public static string UserQuery_EMail {
            get {
                return ResourceManager.GetString("UserQuery_EMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание.
        /// </summary>
        public static string UserQuery_Description {
            get {
                return ResourceManager.GetString("UserQuery_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email подтвержден.
        /// </summary>
        public static string UserQuery_IsEmailConfirmed {
            get {
                return ResourceManager.GetString("UserQuery_IsEmailConfirmed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Когда.
        /// </summary>
        public static string UserQuery_CreateDate {
            get {
                return ResourceManager.GetString("UserQuery_CreateDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сумма.
        /// </summary>
        public static string UserQuery_PayedAmount {
            get {
                return ResourceManager.GetString("UserQuery_PayedAmount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кол-во сборок.
        /// </summary>
        public static string UserQuery_Builds {
            get {
                return ResourceManager.GetString("UserQuery_Builds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Опции тарифа.
        /// </summary>
        public static string TariffOptionQuery_TypeDisplayName {
            get {
                return ResourceManager.GetString("TariffOptionQuery_TypeDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id.
        /// </summary>
        public static string TariffOptionQuery_Id {
            get {
                return ResourceManager.GetString("TariffOptionQuery_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тариф.
        /// </summary>
        public static string TariffOptionQuery_ActiveTariffId {
            get {
                return ResourceManager.GetString("TariffOptionQuery_ActiveTariffId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Опция.
        /// </summary>
        public static string TariffOptionQuery_OptionTariffId {
            get {
                return ResourceManager.GetString("TariffOptionQuery_OptionTariffId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тарифы.
        /// </summary>
        public static string UserTariffQuery_TypeDisplayName {
            get {
                return ResourceManager.GetString("UserTariffQuery_TypeDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id.
        /// </summary>
        public static string UserTariffQuery_Id {
            get {
                return ResourceManager.GetString("UserTariffQuery_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь.
        /// </summary>
        public static string UserTariffQuery_UserId {
            get {
                return ResourceManager.GetString("UserTariffQuery_UserId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тариф.
        /// </summary>
        public static string UserTariffQuery_TariffId {
            get {
                return ResourceManager.GetString("UserTariffQuery_TariffId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начало.
        /// </summary>
        public static string UserTariffQuery_StartDate {
            get {
                return ResourceManager.GetString("UserTariffQuery_StartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Окончание.
        /// </summary>
        public static string UserTariffQuery_DueDate {
            get {
                return ResourceManager.GetString("UserTariffQuery_DueDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Оплачен.
        /// </summary>
        public static string UserTariffQuery_IsPayed {
            get {
                return ResourceManager.GetString("UserTariffQuery_IsPayed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отменен.
        /// </summary>
        public static string UserTariffQuery_IsCanceled {
            get {
                return ResourceManager.GetString("UserTariffQuery_IsCanceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тариф.
        /// </summary>
        public static string UserTariffQuery_Tariff_Name {
            get {
                return ResourceManager.GetString("UserTariffQuery_Tariff_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Стоимость.
        /// </summary>
        public static string UserTariffQuery_MyPrice {
            get {
                return ResourceManager.GetString("UserTariffQuery_MyPrice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разовый платеж.
        /// </summary>
        public static string UserTariffQuery_PayedPrice {
            get {
                return ResourceManager.GetString("UserTariffQuery_PayedPrice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активен.
        /// </summary>
        public static string UserTariffQuery_IsActive {
            get {
                return ResourceManager.GetString("UserTariffQuery_IsActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В архиве.
        /// </summary>
        public static string UserTariffQuery_IsArchived {
            get {
                return ResourceManager.GetString("UserTariffQuery_IsArchived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подписка пользователя.
        /// </summary>
        public static string UserTariffQuery_IsCurrentUser {
            get {
                return ResourceManager.GetString("UserTariffQuery_IsCurrentUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тариф является опцией.
        /// </summary>
        public static string UserTariffQuery_Tariff_IsOptional {
            get {
                return ResourceManager.GetString("UserTariffQuery_Tariff_IsOptional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Просрочена.
        /// </summary>
        public static string UserTariffQuery_IsOutdated {
            get {
                return ResourceManager.GetString("UserTariffQuery_IsOutdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Цена.
        /// </summary>
        public static string UserTariffQuery_TariffPriceId {
            get {
                return ResourceManager.GetString("UserTariffQuery_TariffPriceId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Способ оплаты.
        /// </summary>
        public static string UserTariffQuery_DefaultPaymentAgentId {
            get {
                return ResourceManager.GetString("UserTariffQuery_DefaultPaymentAgentId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя пользователя.
        /// </summary>
        public static string UserTariffQuery_SysUser_AccountName {
            get {
                return ResourceManager.GetString("UserTariffQuery_SysUser_AccountName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email.
        /// </summary>
        public static string UserTariffQuery_SysUser_EMail {
            get {
                return ResourceManager.GetString("UserTariffQuery_SysUser_EMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание.
        /// </summary>
        public static string UserTariffQuery_SysUser_Description {
            get {
                return ResourceManager.GetString("UserTariffQuery_SysUser_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Комментарий.
        /// </summary>
        public static string UserTariffQuery_Comment {
            get {
                return ResourceManager.GetString("UserTariffQuery_Comment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Промо-код.
        /// </summary>
        public static string UserTariffQuery_TariffPromoId {
            get {
                return ResourceManager.GetString("UserTariffQuery_TariffPromoId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Промо-код.
        /// </summary>
        public static string UserTariffQuery_TariffPromo_Code {
            get {
                return ResourceManager.GetString("UserTariffQuery_TariffPromo_Code", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Платежи.
        /// </summary>
        public static string PaymentQuery_TypeDisplayName {
            get {
                return ResourceManager.GetString("PaymentQuery_TypeDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id.
        /// </summary>
        public static string PaymentQuery_Id {
            get {
                return ResourceManager.GetString("PaymentQuery_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создан.
        /// </summary>
        public static string PaymentQuery_CreateDate {
            get {
                return ResourceManager.GetString("PaymentQuery_CreateDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Оплачен.
        /// </summary>
        public static string PaymentQuery_PaymentDate {
            get {
                return ResourceManager.GetString("PaymentQuery_PaymentDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Способ оплаты.
        /// </summary>
        public static string PaymentQuery_PaymentAgentId {
            get {
                return ResourceManager.GetString("PaymentQuery_PaymentAgentId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подписка на тариф.
        /// </summary>
        public static string PaymentQuery_UserTariffId {
            get {
                return ResourceManager.GetString("PaymentQuery_UserTariffId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сумма.
        /// </summary>
        public static string PaymentQuery_Amount {
            get {
                return ResourceManager.GetString("PaymentQuery_Amount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Статус.
        /// </summary>
        public static string PaymentQuery_PaymentStatusId {
            get {
                return ResourceManager.GetString("PaymentQuery_PaymentStatusId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Способ оплаты.
        /// </summary>
        public static string PaymentQuery_PaymentAgent_Name {
            get {
                return ResourceManager.GetString("PaymentQuery_PaymentAgent_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Статус.
        /// </summary>
        public static string PaymentQuery_PaymentStatus_Name {
            get {
                return ResourceManager.GetString("PaymentQuery_PaymentStatus_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь.
        /// </summary>
        public static string PaymentQuery_UserTariff_UserId {
            get {
                return ResourceManager.GetString("PaymentQuery_UserTariff_UserId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя пользователя.
        /// </summary>
        public static string PaymentQuery_UserTariff_SysUser_AccountName {
            get {
                return ResourceManager.GetString("PaymentQuery_UserTariff_SysUser_AccountName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email.
        /// </summary>
        public static string PaymentQuery_UserTariff_SysUser_EMail {
            get {
                return ResourceManager.GetString("PaymentQuery_UserTariff_SysUser_EMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заказчик.
        /// </summary>
        public static string PaymentQuery_UserTariff_SysUser_Description {
            get {
                return ResourceManager.GetString("PaymentQuery_UserTariff_SysUser_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Год-Месяц.
        /// </summary>
        public static string PaymentQuery_YearMonth {
            get {
                return ResourceManager.GetString("PaymentQuery_YearMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Роли пользователей.
        /// </summary>
        public static string UserRoleQuery_TypeDisplayName {
            get {
                return ResourceManager.GetString("UserRoleQuery_TypeDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id.
        /// </summary>
        public static string UserRoleQuery_Id {
            get {
                return ResourceManager.GetString("UserRoleQuery_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь.
        /// </summary>
        public static string UserRoleQuery_UserId {
            get {
                return ResourceManager.GetString("UserRoleQuery_UserId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Роль.
        /// </summary>
        public static string UserRoleQuery_RoleId {
            get {
                return ResourceManager.GetString("UserRoleQuery_RoleId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Роль.
        /// </summary>
        public static string UserRoleQuery_SysRole_Name {
            get {
                return ResourceManager.GetString("UserRoleQuery_SysRole_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание.
        /// </summary>
        public static string UserRoleQuery_SysRole_Description {
            get {
                return ResourceManager.GetString("UserRoleQuery_SysRole_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подписка пользователя.
        /// </summary>
        public static string UserRoleQuery_SysRole_IsOwnByUser {
            get {
                return ResourceManager.GetString("UserRoleQuery_SysRole_IsOwnByUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Цена тарифа.
        /// </summary>
        public static string TariffPriceQuery_TypeDisplayName {
            get {
                return ResourceManager.GetString("TariffPriceQuery_TypeDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id.
        /// </summary>
        public static string TariffPriceQuery_Id {
            get {
                return ResourceManager.GetString("TariffPriceQuery_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Период.
        /// </summary>
        public static string TariffPriceQuery_PeriodId {
            get {
                return ResourceManager.GetString("TariffPriceQuery_PeriodId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тариф.
        /// </summary>
        public static string TariffPriceQuery_TariffId {
            get {
                return ResourceManager.GetString("TariffPriceQuery_TariffId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Период-Цена.
        /// </summary>
        public static string TariffPriceQuery_PeriodAndPrice {
            get {
                return ResourceManager.GetString("TariffPriceQuery_PeriodAndPrice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Способ оплаты.
        /// </summary>
        public static string TariffPriceQuery_PaymentAgent_Name {
            get {
                return ResourceManager.GetString("TariffPriceQuery_PaymentAgent_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Валюта.
        /// </summary>
        public static string TariffPriceQuery_Currency_Name {
            get {
                return ResourceManager.GetString("TariffPriceQuery_Currency_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Период.
        /// </summary>
        public static string TariffPriceQuery_Period_Name {
            get {
                return ResourceManager.GetString("TariffPriceQuery_Period_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Стоимость.
        /// </summary>
        public static string TariffPriceQuery_Price {
            get {
                return ResourceManager.GetString("TariffPriceQuery_Price", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название тарифа.
        /// </summary>
        public static string TariffPriceQuery_Tariff_Name {
            get {
                return ResourceManager.GetString("TariffPriceQuery_Tariff_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название тарифа.
        /// </summary>
        public static string TariffPriceQuery_TariffPeriodAndPrice {
            get {
                return ResourceManager.GetString("TariffPriceQuery_TariffPeriodAndPrice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Промо-код.
        /// </summary>
        public static string PromoQuery_TypeDisplayName {
            get {
                return ResourceManager.GetString("PromoQuery_TypeDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id.
        /// </summary>
        public static string PromoQuery_Id {
            get {
                return ResourceManager.GetString("PromoQuery_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код.
        /// </summary>
        public static string PromoQuery_Code {
            get {
                return ResourceManager.GetString("PromoQuery_Code", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Цена.
        /// </summary>
        public static string PromoQuery_TariffPriceId {
            get {
                return ResourceManager.GetString("PromoQuery_TariffPriceId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активен.
        /// </summary>
        public static string PromoQuery_IsActive {
            get {
                return ResourceManager.GetString("PromoQuery_IsActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание.
        /// </summary>
        public static string PromoQuery_Comment {
            get {
                return ResourceManager.GetString("PromoQuery_Comment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тариф.
        /// </summary>
        public static string PromoQuery_TariffPrice_Tariff_Name {
            get {
                return ResourceManager.GetString("PromoQuery_TariffPrice_Tariff_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Период.
        /// </summary>
        public static string PromoQuery_TariffPrice_Period_Name {
            get {
                return ResourceManager.GetString("PromoQuery_TariffPrice_Period_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кол-во подписок.
        /// </summary>
        public static string PromoQuery_SubscriptionsCount {
            get {
                return ResourceManager.GetString("PromoQuery_SubscriptionsCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создан.
        /// </summary>
        public static string PromoQuery_CreateDate {
            get {
                return ResourceManager.GetString("PromoQuery_CreateDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сборки.
        /// </summary>
        public static string BuildsByMonthQuery_TypeDisplayName {
            get {
                return ResourceManager.GetString("BuildsByMonthQuery_TypeDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id.
        /// </summary>
        public static string BuildsByMonthQuery_Id {
            get {
                return ResourceManager.GetString("BuildsByMonthQuery_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Год.
        /// </summary>
        public static string BuildsByMonthQuery_Year {
            get {
                return ResourceManager.GetString("BuildsByMonthQuery_Year", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Месяц.
        /// </summary>
        public static string BuildsByMonthQuery_Month {
            get {
                return ResourceManager.GetString("BuildsByMonthQuery_Month", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Год-Месяц.
        /// </summary>
        public static string BuildsByMonthQuery_YearMonth {
            get {
                return ResourceManager.GetString("BuildsByMonthQuery_YearMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название месяца.
        /// </summary>
        public static string BuildsByMonthQuery_MonthName {
            get {
                return ResourceManager.GetString("BuildsByMonthQuery_MonthName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кол-во оплаченных сборок.
        /// </summary>
        public static string BuildsByMonthQuery_PayedBuilds {
            get {
                return ResourceManager.GetString("BuildsByMonthQuery_PayedBuilds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кол-во неоплаченных сборок.
        /// </summary>
        public static string BuildsByMonthQuery_UnpayedBuilds {
            get {
                return ResourceManager.GetString("BuildsByMonthQuery_UnpayedBuilds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Характеристики тарифов пользователей.
        /// </summary>
        public static string UserTariffFeatureQuery_TypeDisplayName {
            get {
                return ResourceManager.GetString("UserTariffFeatureQuery_TypeDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id.
        /// </summary>
        public static string UserTariffFeatureQuery_Id {
            get {
                return ResourceManager.GetString("UserTariffFeatureQuery_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь.
        /// </summary>
        public static string UserTariffFeatureQuery_UserId {
            get {
                return ResourceManager.GetString("UserTariffFeatureQuery_UserId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тариф.
        /// </summary>
        public static string UserTariffFeatureQuery_TariffId {
            get {
                return ResourceManager.GetString("UserTariffFeatureQuery_TariffId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фича.
        /// </summary>
        public static string UserTariffFeatureQuery_Tariff_TariffFeatures_FeatureId {
            get {
                return ResourceManager.GetString("UserTariffFeatureQuery_Tariff_TariffFeatures_FeatureId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество.
        /// </summary>
        public static string UserTariffFeatureQuery_Tariff_TariffFeatures_Quantity {
            get {
                return ResourceManager.GetString("UserTariffFeatureQuery_Tariff_TariffFeatures_Quantity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фича.
        /// </summary>
        public static string UserTariffFeatureQuery_Tariff_TariffFeatures_Feature_Name {
            get {
                return ResourceManager.GetString("UserTariffFeatureQuery_Tariff_TariffFeatures_Feature_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фича.
        /// </summary>
        public static string UserTariffFeatureQuery_Tariff_TariffFeatures_Feature_Description {
            get {
                return ResourceManager.GetString("UserTariffFeatureQuery_Tariff_TariffFeatures_Feature_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Остаток.
        /// </summary>
        public static string UserTariffFeatureQuery_Leftover {
            get {
                return ResourceManager.GetString("UserTariffFeatureQuery_Leftover", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Лимиты.
        /// </summary>
        public static string UserTariffFeatureQuery_Limitations {
            get {
                return ResourceManager.GetString("UserTariffFeatureQuery_Limitations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подписка пользователя.
        /// </summary>
        public static string UserTariffFeatureQuery_IsCurrentUser {
            get {
                return ResourceManager.GetString("UserTariffFeatureQuery_IsCurrentUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение.
        /// </summary>
        public static string UserTariffFeatureQuery_Message {
            get {
                return ResourceManager.GetString("UserTariffFeatureQuery_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тариф является опцией.
        /// </summary>
        public static string UserTariffFeatureQuery_Tariff_IsOptional {
            get {
                return ResourceManager.GetString("UserTariffFeatureQuery_Tariff_IsOptional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активен.
        /// </summary>
        public static string UserTariffFeatureQuery_IsActive {
            get {
                return ResourceManager.GetString("UserTariffFeatureQuery_IsActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Платежи.
        /// </summary>
        public static string PaymentByMonthQuery_TypeDisplayName {
            get {
                return ResourceManager.GetString("PaymentByMonthQuery_TypeDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id.
        /// </summary>
        public static string PaymentByMonthQuery_Id {
            get {
                return ResourceManager.GetString("PaymentByMonthQuery_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Год.
        /// </summary>
        public static string PaymentByMonthQuery_Year {
            get {
                return ResourceManager.GetString("PaymentByMonthQuery_Year", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Месяц.
        /// </summary>
        public static string PaymentByMonthQuery_Month {
            get {
                return ResourceManager.GetString("PaymentByMonthQuery_Month", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Год-Месяц.
        /// </summary>
        public static string PaymentByMonthQuery_YearMonth {
            get {
                return ResourceManager.GetString("PaymentByMonthQuery_YearMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название месяца.
        /// </summary>
        public static string PaymentByMonthQuery_MonthName {
            get {
                return ResourceManager.GetString("PaymentByMonthQuery_MonthName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сумма.
        /// </summary>
        public static string PaymentByMonthQuery_Amount {
            get {
                return ResourceManager.GetString("PaymentByMonthQuery_Amount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Лиды.
        /// </summary>
        public static string LeadQuery_TypeDisplayName {
            get {
                return ResourceManager.GetString("LeadQuery_TypeDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id.
        /// </summary>
        public static string LeadQuery_Id {
            get {
                return ResourceManager.GetString("LeadQuery_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя.
        /// </summary>
        public static string LeadQuery_FirstName {
            get {
                return ResourceManager.GetString("LeadQuery_FirstName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фамилия.
        /// </summary>
        public static string LeadQuery_LastName {
            get {
                return ResourceManager.GetString("LeadQuery_LastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email.
        /// </summary>
        public static string LeadQuery_Email {
            get {
                return ResourceManager.GetString("LeadQuery_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Телефон.
        /// </summary>
        public static string LeadQuery_Phone {
            get {
                return ResourceManager.GetString("LeadQuery_Phone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для себя.
        /// </summary>
        public static string LeadQuery_Purpose1 {
            get {
                return ResourceManager.GetString("LeadQuery_Purpose1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для бизнеса.
        /// </summary>
        public static string LeadQuery_Purpose2 {
            get {
                return ResourceManager.GetString("LeadQuery_Purpose2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для разработчика.
        /// </summary>
        public static string LeadQuery_Purpose3 {
            get {
                return ResourceManager.GetString("LeadQuery_Purpose3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Частное лицо.
        /// </summary>
        public static string LeadQuery_Identity1 {
            get {
                return ResourceManager.GetString("LeadQuery_Identity1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ИП.
        /// </summary>
        public static string LeadQuery_Identity2 {
            get {
                return ResourceManager.GetString("LeadQuery_Identity2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Юр. лицо.
        /// </summary>
        public static string LeadQuery_Identity3 {
            get {
                return ResourceManager.GetString("LeadQuery_Identity3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Компания.
        /// </summary>
        public static string LeadQuery_Company {
            get {
                return ResourceManager.GetString("LeadQuery_Company", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Комментарий.
        /// </summary>
        public static string LeadQuery_Comment {
            get {
                return ResourceManager.GetString("LeadQuery_Comment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подписка.
        /// </summary>
        public static string LeadQuery_Subscribe {
            get {
                return ResourceManager.GetString("LeadQuery_Subscribe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешения для ролей.
        /// </summary>
        public static string RolePermissionQuery_TypeDisplayName {
            get {
                return ResourceManager.GetString("RolePermissionQuery_TypeDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id.
        /// </summary>
        public static string RolePermissionQuery_Id {
            get {
                return ResourceManager.GetString("RolePermissionQuery_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Роль.
        /// </summary>
        public static string RolePermissionQuery_RoleId {
            get {
                return ResourceManager.GetString("RolePermissionQuery_RoleId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешение.
        /// </summary>
        public static string RolePermissionQuery_PermissionId {
            get {
                return ResourceManager.GetString("RolePermissionQuery_PermissionId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название.
        /// </summary>
        public static string RolePermissionQuery_SysPermission_DisplayName {
            get {
                return ResourceManager.GetString("RolePermissionQuery_SysPermission_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание.
        /// </summary>
        public static string RolePermissionQuery_SysPermission_Description {
            get {
                return ResourceManager.GetString("RolePermissionQuery_SysPermission_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Роль.
        /// </summary>
        public static string RolePermissionQuery_SysRole_Name {
            get {
                return ResourceManager.GetString("RolePermissionQuery_SysRole_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание.
        /// </summary>
        public static string RolePermissionQuery_SysRole_Description {
            get {
                return ResourceManager.GetString("RolePermissionQuery_SysRole_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подписка пользователя.
        /// </summary>
        public static string RolePermissionQuery_SysRole_IsOwnByUser {
            get {
                return ResourceManager.GetString("RolePermissionQuery_SysRole_IsOwnByUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тикет.
        /// </summary>
        public static string TicketQuery_TypeDisplayName {
            get {
                return ResourceManager.GetString("TicketQuery_TypeDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id.
        /// </summary>
        public static string TicketQuery_Id {
            get {
                return ResourceManager.GetString("TicketQuery_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Когда.
        /// </summary>
        public static string TicketQuery_CreateDate {
            get {
                return ResourceManager.GetString("TicketQuery_CreateDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Статус.
        /// </summary>
        public static string TicketQuery_TicketStatus_Name {
            get {
                return ResourceManager.GetString("TicketQuery_TicketStatus_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заказчик.
        /// </summary>
        public static string TicketQuery_UserId {
            get {
                return ResourceManager.GetString("TicketQuery_UserId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Статус.
        /// </summary>
        public static string TicketQuery_TicketStatusId {
            get {
                return ResourceManager.GetString("TicketQuery_TicketStatusId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер Assembla.
        /// </summary>
        public static string TicketQuery_AssemblaNumber {
            get {
                return ResourceManager.GetString("TicketQuery_AssemblaNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание.
        /// </summary>
        public static string TicketQuery_Description {
            get {
                return ResourceManager.GetString("TicketQuery_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя пользователя.
        /// </summary>
        public static string TicketQuery_SysUser_AccountName {
            get {
                return ResourceManager.GetString("TicketQuery_SysUser_AccountName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email.
        /// </summary>
        public static string TicketQuery_SysUser_EMail {
            get {
                return ResourceManager.GetString("TicketQuery_SysUser_EMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заказчик.
        /// </summary>
        public static string TicketQuery_SysUser_Description {
            get {
                return ResourceManager.GetString("TicketQuery_SysUser_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Работы пользователей.
        /// </summary>
        public static string UserBuildTaskQuery_TypeDisplayName {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_TypeDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер сборки.
        /// </summary>
        public static string UserBuildTaskQuery_Id {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь.
        /// </summary>
        public static string UserBuildTaskQuery_UserId {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_UserId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тариф.
        /// </summary>
        public static string UserBuildTaskQuery_UserTariffId {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_UserTariffId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создан.
        /// </summary>
        public static string UserBuildTaskQuery_CreateDate {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_CreateDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начало.
        /// </summary>
        public static string UserBuildTaskQuery_StartDate {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_StartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Окончание.
        /// </summary>
        public static string UserBuildTaskQuery_EndDate {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_EndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время.
        /// </summary>
        public static string UserBuildTaskQuery_DateDiff {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_DateDiff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проект.
        /// </summary>
        public static string UserBuildTaskQuery_ProjectFileId {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_ProjectFileId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проект пользователя.
        /// </summary>
        public static string UserBuildTaskQuery_CustomCodeFileId {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_CustomCodeFileId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сгенерированный код.
        /// </summary>
        public static string UserBuildTaskQuery_GeneratedFileId {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_GeneratedFileId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предпросмотр.
        /// </summary>
        public static string UserBuildTaskQuery_PreviewURL {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_PreviewURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предпросмотр.
        /// </summary>
        public static string UserBuildTaskQuery_Preview {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_Preview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операционная система.
        /// </summary>
        public static string UserBuildTaskQuery_BuildOptionServer_Name {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_BuildOptionServer_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операционная система.
        /// </summary>
        public static string UserBuildTaskQuery_BuildOptionWeb_Name {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_BuildOptionWeb_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операционная система.
        /// </summary>
        public static string UserBuildTaskQuery_BuildOptionWin_Name {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_BuildOptionWin_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Стадия.
        /// </summary>
        public static string UserBuildTaskQuery_BuildTaskStage_Name {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_BuildTaskStage_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Статус.
        /// </summary>
        public static string UserBuildTaskQuery_BuildTaskStatus_Name {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_BuildTaskStatus_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Раздел в Azure.
        /// </summary>
        public static string UserBuildTaskQuery_AzureResourceGroup {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_AzureResourceGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Работа пользователя.
        /// </summary>
        public static string UserBuildTaskQuery_IsCurrentUser {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_IsCurrentUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Статус.
        /// </summary>
        public static string UserBuildTaskQuery_BuildTaskStatusId {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_BuildTaskStatusId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операционная система.
        /// </summary>
        public static string UserBuildTaskQuery_BuildOptionWinHybrid_Name {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_BuildOptionWinHybrid_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операционная система.
        /// </summary>
        public static string UserBuildTaskQuery_BuildOptionLinuxHybrid_Name {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_BuildOptionLinuxHybrid_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операционная система.
        /// </summary>
        public static string UserBuildTaskQuery_BuildOptionAndroidHybrid_Name {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_BuildOptionAndroidHybrid_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Стадия.
        /// </summary>
        public static string UserBuildTaskQuery_BuildTaskStageId {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_BuildTaskStageId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя пользователя.
        /// </summary>
        public static string UserBuildTaskQuery_User_AccountName {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_User_AccountName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email.
        /// </summary>
        public static string UserBuildTaskQuery_User_EMail {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_User_EMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь.
        /// </summary>
        public static string UserBuildTaskQuery_User_Description {
            get {
                return ResourceManager.GetString("UserBuildTaskQuery_User_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Характеристики тарифов.
        /// </summary>
        public static string TariffFeatureQuery_TypeDisplayName {
            get {
                return ResourceManager.GetString("TariffFeatureQuery_TypeDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id.
        /// </summary>
        public static string TariffFeatureQuery_Id {
            get {
                return ResourceManager.GetString("TariffFeatureQuery_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тариф.
        /// </summary>
        public static string TariffFeatureQuery_TariffId {
            get {
                return ResourceManager.GetString("TariffFeatureQuery_TariffId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество.
        /// </summary>
        public static string TariffFeatureQuery_Quantity {
            get {
                return ResourceManager.GetString("TariffFeatureQuery_Quantity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название фичи.
        /// </summary>
        public static string TariffFeatureQuery_Feature_Name {
            get {
                return ResourceManager.GetString("TariffFeatureQuery_Feature_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание фичи.
        /// </summary>
        public static string TariffFeatureQuery_Feature_Description {
            get {
                return ResourceManager.GetString("TariffFeatureQuery_Feature_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Единица измерения.
        /// </summary>
        public static string TariffFeatureQuery_Unit_Name {
            get {
                return ResourceManager.GetString("TariffFeatureQuery_Unit_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ограничения.
        /// </summary>
        public static string TariffFeatureQuery_Limitations {
            get {
                return ResourceManager.GetString("TariffFeatureQuery_Limitations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тарифы.
        /// </summary>
        public static string TariffQuery_TypeDisplayName {
            get {
                return ResourceManager.GetString("TariffQuery_TypeDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Id.
        /// </summary>
        public static string TariffQuery_Id {
            get {
                return ResourceManager.GetString("TariffQuery_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название.
        /// </summary>
        public static string TariffQuery_Name {
            get {
                return ResourceManager.GetString("TariffQuery_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Со скольки.
        /// </summary>
        public static string TariffQuery_StartDate {
            get {
                return ResourceManager.GetString("TariffQuery_StartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на По сколько.
        /// </summary>
        public static string TariffQuery_EndDate {
            get {
                return ResourceManager.GetString("TariffQuery_EndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Это опция.
        /// </summary>
        public static string TariffQuery_IsOptional {
            get {
                return ResourceManager.GetString("TariffQuery_IsOptional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регион.
        /// </summary>
        public static string TariffQuery_Region_Name {
            get {
                return ResourceManager.GetString("TariffQuery_Region_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тариф.
        /// </summary>
        public static string TariffQuery_Tariff_Name {
            get {
                return ResourceManager.GetString("TariffQuery_Tariff_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Основной.
        /// </summary>
        public static string TariffQuery_OptionalForTariffId {
            get {
                return ResourceManager.GetString("TariffQuery_OptionalForTariffId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регион.
        /// </summary>
        public static string TariffQuery_RegionId {
            get {
                return ResourceManager.GetString("TariffQuery_RegionId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В архиве.
        /// </summary>
        public static string TariffQuery_IsArchived {
            get {
                return ResourceManager.GetString("TariffQuery_IsArchived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текущий регион.
        /// </summary>
        public static string TariffQuery_IsCurrentRegion {
            get {
                return ResourceManager.GetString("TariffQuery_IsCurrentRegion", resourceCulture);
            }
        }
    }
}
