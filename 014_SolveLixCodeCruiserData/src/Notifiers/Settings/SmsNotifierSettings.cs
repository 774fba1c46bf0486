/*
 * Notifier settings for SMS that carry no values; only Type, fixed to Sms, tells them apart.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Notifiers;

namespace SolveLix.CodeCruiser.Data.Notifiers.Settings;

[Serializable]
public sealed class SmsNotifierSettings : INotifierSettings
{
    #region Instance Constructors

    public SmsNotifierSettings()
    {
    }

    /// <summary>
    /// With no fields there is nothing to take from origin, so Clone just returns a fresh instance.
    /// </summary>
    private SmsNotifierSettings(SmsNotifierSettings origin)
    {
    }

    #endregion

    #region Implementation of interfaces

    public NotifierType Type => NotifierType.Sms;

    /// <inheritdoc />
    public INotifierSettings Clone()
    {
        return new SmsNotifierSettings(this);
    }

    #endregion
}
