/*
 * Holds mail server settings for e-mail notifications: host, port, sender address, sender display
 * name and password, with Type fixed to Email.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Notifiers;

namespace SolveLix.CodeCruiser.Data.Notifiers.Settings;

[Serializable]
public sealed class EmailNotifierSettings : INotifierSettings
{
    private string _host;
    private int _port;
    private string _fromEmail;
    private string _fromDisplayName;
    private string _password;
        
    #region Instance Constructors

    public EmailNotifierSettings()
    {
    }

    private EmailNotifierSettings(EmailNotifierSettings origin)
    {
        _host = origin._host;
        // Every field is a string or an int, so the clone is independent of the origin.
        _port = origin._port;
        _fromEmail = origin._fromEmail;
        _fromDisplayName = origin._fromDisplayName;
        _password = origin._password;
    }

    #endregion
        
    #region Implementation of interfaces

    public NotifierType Type => NotifierType.Email;

    /// <summary>
    /// Condition Never forces the property into JSON even when the serializer options skip default
    /// or null values. For example, a Port of 0 or a null Host is still written.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string Host
    {
        get => _host;
        set => _host = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public int Port
    {
        get => _port;
        set => _port = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string FromEmail
    {
        get => _fromEmail;
        set => _fromEmail = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string FromDisplayName
    {
        get => _fromDisplayName;
        set => _fromDisplayName = value;
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string Password
    {
        get => _password;
        set => _password = value;
    }

    /// <inheritdoc />
    public INotifierSettings Clone()
    {
        // Returns a new object, so editing the clone's Host, Port or Password leaves the origin
        // unchanged.
        return new EmailNotifierSettings(this);
    }

    #endregion
}
