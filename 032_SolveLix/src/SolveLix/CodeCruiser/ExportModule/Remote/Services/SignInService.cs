/*
 * Signs the user in to a remote session and makes the billing and export calls that need that
 * session. SignIn shows a modal dialog whose button press runs SignInImpl. SignInAsync tries a
 * silent sign-in on a background thread using a new dialog view model's values. Both paths hold
 * the same lock. Once authenticated, the tariff-status, export-authorization, charge and
 * artifact-upload calls go through the session's authenticated HttpClient and block on each
 * response. Response bodies are read loosely: a Type result is checked when present, fields may
 * sit inside Data or data or at the root, and each field is looked up under several names with
 * case ignored.
 */
using SolveLix.CodeCruiser.ViewModels;
using SolveLix.CodeCruiser.ViewModels.SignIn;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Windows;
using BusinessFramework.Client.Contracts.Connection;
using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using CodeCruiserSettingsFramework = SolveLix.CodeCruiser.Services.Contracts.Settings.ISettingsService;

namespace SolveLix.CodeCruiser.ExportModule.Remote.Services
{
  /// <summary>
  /// Every billing and export method first checks _session.IsAuthenticated and, when not signed in,
  /// sends nothing. SendAuthenticatedAsync throws in that case, CompleteExport simply returns, and
  /// the rest report failure through their return values.
  /// </summary>
  internal sealed class SignInService : ISignInService
  {
    private readonly ISignInDialogViewModelFactory _signInDialogViewModelFactory;
    private readonly IWindowsService _windowsService;
    private readonly CodeCruiserSettingsFramework _settingsService;
    private readonly ISession _session;
    private readonly IUserTariffQueryCollectionManager _userTariffQueryCollectionManager;
    /// <summary>
    /// Written directly through SignInImpl's out parameter on every sign-in attempt. A failed
    /// authentication sets it to null, and so does a tariff query that finds no row or throws.
    /// SignOut leaves it unchanged.
    /// </summary>
    private string _email;

    /// <summary>
    /// Shared by SignIn and SignInAsyncThread so that a dialog sign-in and a background sign-in
    /// never authenticate at the same time. No other member takes it.
    /// </summary>
    private readonly object _lock = new object();

    /// <summary>
    /// Each event starts with an empty handler, so it can be raised without a null check even when
    /// nobody has subscribed.
    /// </summary>
    public event EventHandler BeginSignIn = delegate {};
    public event EventHandler EndSignIn = delegate {};
    public event EventHandler TokenBalanceChanged = delegate { };

    public SignInService(ISignInDialogViewModelFactory signInDialogViewModelFactory, IWindowsService windowsService, CodeCruiserSettingsFramework settingsService, ISession session, IUserTariffQueryCollectionManager userTariffQueryCollectionManager)
    {
      _signInDialogViewModelFactory = signInDialogViewModelFactory;
      _windowsService = windowsService;
      _settingsService = settingsService;
      _session = session;
      _userTariffQueryCollectionManager = userTariffQueryCollectionManager;
    }

    public bool Enabled
    {
      get { return true; }
    }

    /// <summary>
    /// Login and Password change only after a successful authentication, either in SignInPressed or
    /// in SignInAsyncThread. SignOut keeps Login so it can be saved again without a password.
    /// </summary>
    public string Login { get; private set; }
    public string Password { get; private set; }

    public string Email
    {
      get { return _email; }
    }

    /// <summary>
    /// Reads the session every time, so the answer follows any Reset or Authenticate call on the
    /// shared session.
    /// </summary>
    public bool IsSignedIn
    {
      get { return _session.IsAuthenticated; }
    }

    /// <summary>
    /// Returns true at once if already signed in. Otherwise authentication happens in SignInPressed
    /// while the dialog is open. This method looks only at the dialog result, and on OK it saves
    /// the login, the password only when SavePassword is checked, and the flag itself.
    /// </summary>
    public bool SignIn()
    {
      lock (_lock)
      {
        if (_session.IsAuthenticated)
          return true;

        SignInDialogViewModel viewModel = _signInDialogViewModelFactory.Create();
        // Each press of the dialog's sign-in button runs SignInImpl with the dialog's current
        // fields. The outcome is reported back through the event args.
        viewModel.SignInPressed += SignInPressed;
        DialogResult result = _windowsService.ShowDialog(viewModel);
        if (result != DialogResult.OK)
          return false;

        SaveSettings(viewModel.Login, viewModel.SavePassword ? viewModel.Password : null, viewModel.SavePassword);
        return true;
      }
    }

    /// <summary>
    /// Returns at once and does not wait for the sign-in. The outcome shows up only through
    /// BeginSignIn, EndSignIn and the Login, Password and IsSignedIn properties. IsBackground keeps
    /// the thread from holding the process open.
    /// </summary>
    public void SignInAsync()
    {
      (new Thread(SignInAsyncThread) { IsBackground = true }).Start();
    }

    /// <summary>
    /// Resets the session and saves the current login with no password and SavePassword off. It
    /// then raises TokenBalanceChanged so listeners refresh to the signed-out state. It does not
    /// take _lock.
    /// </summary>
    public void SignOut()
    {
      _session.Reset();
      SaveSettings(Login, null, false);
      TokenBalanceChanged(this, EventArgs.Empty);
    }

    public bool TryGetDashboardUrl(out string dashboardUrl)
    {
      return _session.TryBuildDashboardUrl(out dashboardUrl);
    }

    /// <summary>
    /// Both outputs are zeroed first, so a caller gets 0 and false on any failure. On success the
    /// values come from ToTariffStatus: the balance is already clamped to zero or more, and dev
    /// plans already count as unlimited.
    /// </summary>
    public bool TryGetTokenBalance(out int tokenBalance, out bool isUnlimitedTokens)
    {
      tokenBalance = 0;
      isUnlimitedTokens = false;

      if (!TryGetTariffStatus(out TariffStatus status))
        return false;

      tokenBalance = status.TokenBalance;
      isUnlimitedTokens = status.IsUnlimitedTokens;
      return true;
    }

    /// <summary>
    /// Never throws. It returns false without a request when not signed in, and false with a
    /// default status if the endpoint walk throws.
    /// </summary>
    public bool TryGetTariffStatus(out TariffStatus status)
    {
      status = new TariffStatus();

      if (!_session.IsAuthenticated)
        return false;

      try
      {
        return TryGetTariffStatusFromApi(out status);
      }
      catch
      {
        // A fresh default is assigned so the caller never sees a status written before the
        // exception.
        status = new TariffStatus();
      }

      return false;
    }

    /// <summary>
    /// A relative URI is joined to RootUri with exactly one slash. For example, a root ending in
    /// "/" and "/api/billing/status" become the root followed by "api/billing/status". The request
    /// object is changed in place before it is sent.
    /// </summary>
    public Task<HttpResponseMessage> SendAuthenticatedAsync(HttpRequestMessage request, CancellationToken cancellationToken = default)
    {
      if (!_session.IsAuthenticated)
        throw new InvalidOperationException("User is not authenticated.");

      if (request.RequestUri is null)
        throw new InvalidOperationException("The authenticated request URI is missing.");

      if (!request.RequestUri.IsAbsoluteUri)
        request.RequestUri = new Uri(_session.RootUri.TrimEnd('/') + "/" + request.RequestUri.OriginalString.TrimStart('/'), UriKind.Absolute);

      return _session.AuthenticatedClient.SendAsync(request, cancellationToken);
    }

    /// <summary>
    /// Sends operationId as the operation id, the attempt id and the X-Correlation-ID header. The
    /// return value is the server's allowed flag. A non-success status puts the raw response body
    /// into message, and an exception puts its own message there.
    /// </summary>
    public bool TryAuthorizeExport(string operationId, string exportType, out string authorizationId, out string message)
    {
      authorizationId = string.Empty;
      message = string.Empty;

      if (!_session.IsAuthenticated)
      {
        message = "User is not authenticated.";
        return false;
      }

      try
      {
        // This path is relative on purpose; SendAuthenticatedAsync resolves it against RootUri.
        using var request = new HttpRequestMessage(HttpMethod.Post, "/api/billing/exports/authorize");
        request.Content = new StringContent(JsonSerializer.Serialize(new
        {
          OperationId = operationId,
          AttemptId = operationId,
          ExportType = exportType
        }), Encoding.UTF8, "application/json");
        request.Headers.TryAddWithoutValidation("X-Correlation-ID", operationId);

        using HttpResponseMessage response = SendAuthenticatedAsync(request).Result;
        string payload = response.Content.ReadAsStringAsync().Result;
        if (!response.IsSuccessStatusCode)
        {
          message = payload;
          return false;
        }

        using JsonDocument document = JsonDocument.Parse(payload);
        JsonElement root = document.RootElement;
        // Unwraps an optional data object so the fields below are read from the same level
        // whichever shape the server sends.
        if (TryGetProperty(root, "data", out JsonElement dataElement) && dataElement.ValueKind == JsonValueKind.Object)
          root = dataElement;

        // A missing allowed property counts as permission. A present one goes through ReadBool, so
        // true, "true" or 1 allow the export, and false, null, "yes" or 0 deny it.
        bool allowed = !TryGetProperty(root, "allowed", out JsonElement allowedElement) || ReadBool(allowedElement);
        authorizationId = ReadStringProperty(root, "AuthorizationId", "authorizationId", "Id", "id");
        // ReadStringProperty ignores non-string values, so a numeric id such as 42 is skipped and
        // the operation id is used instead. This means the caller always gets a non-empty id to
        // pass to CompleteExport.
        if (string.IsNullOrWhiteSpace(authorizationId))
          authorizationId = operationId;
        message = ReadStringProperty(root, "Message", "message");

        return allowed;
      }
      catch (Exception exception)
      {
        message = exception.Message;
        return false;
      }
    }

    /// <summary>
    /// Reports the export outcome. The response status and body are ignored and every exception is
    /// swallowed, so the caller learns nothing about delivery. Here the attempt id is the
    /// authorization id, while the correlation header still carries operationId.
    /// </summary>
    public void CompleteExport(string authorizationId, string operationId, string exportType, bool succeeded)
    {
      if (!_session.IsAuthenticated)
        return;

      try
      {
        using var request = new HttpRequestMessage(HttpMethod.Post, "/api/billing/exports/complete");
        request.Content = new StringContent(JsonSerializer.Serialize(new
        {
          OperationId = operationId,
          AuthorizationId = authorizationId,
          AttemptId = authorizationId,
          CorrelationId = operationId,
          ExportType = exportType,
          Succeeded = succeeded
        }), Encoding.UTF8, "application/json");
        request.Headers.TryAddWithoutValidation("X-Correlation-ID", operationId);

        using HttpResponseMessage response = SendAuthenticatedAsync(request).Result;
      }
      catch
      {
      }
    }

    /// <summary>
    /// A negative count is sent as 0; for example, -5 becomes 0. The method returns true when some
    /// endpoint gave back a readable charge payload, whatever that payload's IsCharged value is.
    /// Only then is TokenBalanceChanged raised.
    /// </summary>
    public bool TryChargeDesktopGeneration(int totalEntityPropertyCount, int? buildTaskId, out DesktopGenerationChargeResult result)
    {
      result = new DesktopGenerationChargeResult
      {
        TotalEntityPropertyCount = Math.Max(0, totalEntityPropertyCount)
      };

      if (!_session.IsAuthenticated)
      {
        result.Message = "User is not authenticated.";
        return false;
      }

      try
      {
        // The clamped count is passed in and result is rebuilt inside the call. On failure result
        // keeps the last non-empty server error message, if any.
        bool charged = TryChargeDesktopGenerationFromApi(result.TotalEntityPropertyCount, buildTaskId, out result);
        if (charged)
          TokenBalanceChanged(this, EventArgs.Empty);
        return charged;
      }
      catch (Exception exception)
      {
        // The result is rebuilt from the original argument because the out value may have been
        // only partly set when the exception was thrown.
        result = new DesktopGenerationChargeResult
        {
          TotalEntityPropertyCount = Math.Max(0, totalEntityPropertyCount),
          Message = exception.Message
        };
        return false;
      }
    }

    /// <summary>
    /// FileName is filled in before any check, so every failure result still names the file. A null
    /// path gives an empty name.
    /// </summary>
    public bool TryRegisterDesktopGenerationArtifact(string archiveFilePath, string solutionName, out DesktopGenerationArtifactResult result)
    {
      result = new DesktopGenerationArtifactResult
      {
        FileName = Path.GetFileName(archiveFilePath ?? string.Empty)
      };

      if (!_session.IsAuthenticated)
      {
        result.Message = "User is not authenticated.";
        return false;
      }

      // A missing or blank path is rejected locally, before any upload is tried.
      if (string.IsNullOrWhiteSpace(archiveFilePath) || !File.Exists(archiveFilePath))
      {
        result.Message = "Desktop generation archive was not found.";
        return false;
      }

      try
      {
        return TryRegisterDesktopGenerationArtifactFromApi(archiveFilePath, solutionName, out result);
      }
      catch (Exception exception)
      {
        result = new DesktopGenerationArtifactResult
        {
          FileName = Path.GetFileName(archiveFilePath ?? string.Empty),
          Message = exception.Message
        };
        return false;
      }
    }

    /// <summary>
    /// The sender is cast because only view models created in SignIn subscribe this handler.
    /// SignedIn and ErrorMessage go back to the dialog. _email is overwritten on every press, but
    /// Login and Password only on success.
    /// </summary>
    private void SignInPressed(object sender, SignInPressedEventArgs signInPressedEventArgs)
    {
      SignInDialogViewModel viewModel = (SignInDialogViewModel)sender;
      bool result = SignInImpl(viewModel.Login, viewModel.Password, out _email, out string errorMessage);

      signInPressedEventArgs.SignedIn = result;
      signInPressedEventArgs.ErrorMessage = errorMessage;

      if (!result)
        return;

      Login = viewModel.Login;
      Password = viewModel.Password;
    }

    /// <summary>
    /// BeginSignIn is raised only when a sign-in is actually attempted. The finally block then
    /// pairs it with EndSignIn on every exit path, including a SavePassword that is off, a failed
    /// authentication or an exception. Both events are raised on this worker thread while _lock is
    /// held.
    /// </summary>
    private void SignInAsyncThread()
    {
      lock (_lock)
      {
        if (_session.IsAuthenticated)
          return;

        try
        {
          BeginSignIn(this, EventArgs.Empty);

          // A new view model is created but never shown; only its Login, Password and SavePassword
          // values are used.
          SignInDialogViewModel viewModel = _signInDialogViewModelFactory.Create();
          // With SavePassword off no silent attempt is made. Unlike SignIn, this path writes no
          // settings.
          if (!viewModel.SavePassword)
            return;

          bool result = SignInImpl(viewModel.Login, viewModel.Password, out _email, out string errorMessage);
          if (!result)
            return;

          Login = viewModel.Login;
          Password = viewModel.Password;
        }
        finally
        {
          EndSignIn(this, EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// errorMessage comes from Authenticate. It is also set from the exception if Authenticate
    /// throws, because the out parameter must be assigned on that path too. A failed email lookup
    /// does not fail the sign-in.
    /// </summary>
    private bool SignInImpl(string login, string password, out string email, out string errorMessage)
    {
      email = null;

      try
      {
        if (!_session.Authenticate(login, password, out errorMessage))
          return false;

        try
        {
          // Only the first row of the user tariff query is used, and only for its email.
          UserTariffQuery item = _userTariffQueryCollectionManager.GetAllObjects()
            .ToArray()
            .FirstOrDefault();
          email = item?.SysUser_EMail;
        }
        catch
        {
          email = null;
        }

        TokenBalanceChanged(this, EventArgs.Empty);
        return true;
      }
      catch (Exception exception)
      {
        errorMessage = exception.Message;
        return false;
      }
    }

    /// <summary>
    /// All three fields are set on the shared SignIn settings object before SaveSettings persists
    /// that object, so the order matters.
    /// </summary>
    private void SaveSettings(string login, string password, bool savePassword)
    {
      _settingsService.SignIn.Login = login;
      _settingsService.SignIn.ProtectPassword(password);
      _settingsService.SignIn.SavePassword = savePassword;
      _settingsService.SaveSettings(_settingsService.SignIn);
    }

    /// <summary>
    /// Tries up to four absolute endpoints in order. The first one that returns a success status
    /// and a readable payload wins. A failed status, an unreadable body or an exception moves on to
    /// the next. Distinct removes duplicates ignoring case; for example, if ApiUri equals RootUri
    /// plus "/api", the third and fourth URLs match and only three requests are made.
    /// </summary>
    private bool TryGetTariffStatusFromApi(out TariffStatus status)
    {
      status = new TariffStatus();
      IEnumerable<string> endpoints = new[]
      {
        _session.RootUri.TrimEnd('/') + "/api/billing/status",
        _session.RootUri.TrimEnd('/') + "/api/billing/tariff-status",
        _session.ApiUri.TrimEnd('/') + "/aigeneration/tariff-status",
        _session.RootUri.TrimEnd('/') + "/api/aigeneration/tariff-status"
      }.Distinct(StringComparer.OrdinalIgnoreCase);

      foreach (string endpoint in endpoints)
      {
        try
        {
          HttpResponseMessage response = _session.AuthenticatedClient.GetAsync(endpoint).Result;
          if (!response.IsSuccessStatusCode)
            continue;

          string payload = response.Content.ReadAsStringAsync().Result;
          if (!TryParseTariffStatusResponse(payload, out TariffStatusPayload parsed))
            continue;

          status = ToTariffStatus(parsed);
          return true;
        }
        catch
        {
        }
      }

      return false;
    }

    /// <summary>
    /// Turns raw server fields into the status callers see. For example, a payload with
    /// tokenBalance -3, planCode "only_export" and no AI flags gives TokenBalance 0, a TariffName
    /// and PlanName of "only_export", CanExportRemote true and HasAiSubscription false.
    /// </summary>
    private static TariffStatus ToTariffStatus(TariffStatusPayload data)
    {
      string tariffName = data.TariffName ?? string.Empty;
      string planCode = data.PlanCode ?? string.Empty;
      // A dev plan, whether flagged or recognised by name, grants unlimited tokens, AI and both
      // kinds of export in the object below.
      bool isDev = data.IsDev || IsDevEntitlementName(tariffName) || IsDevEntitlementName(planCode);
      bool isExportOnly =
        tariffName.IndexOf("only export", StringComparison.OrdinalIgnoreCase) >= 0 ||
        planCode.IndexOf("only_export", StringComparison.OrdinalIgnoreCase) >= 0 ||
        planCode.IndexOf("only export", StringComparison.OrdinalIgnoreCase) >= 0;
      // When the server sent none of the AI subscription flags, AI is assumed to be available
      // unless the plan is export-only.
      bool hasAiSubscription = data.HasAiSubscription || (data.EntitlementsMissing && !isExportOnly);

      return new TariffStatus
      {
        TokenBalance = Math.Max(0, data.TokenBalance),
        IsUnlimitedTokens = data.IsUnlimitedTokens || isDev,
        MonetaryBalance = data.MonetaryBalance,
        Currency = data.Currency ?? string.Empty,
        TariffName = string.IsNullOrWhiteSpace(tariffName) ? planCode : tariffName,
        PlanName = string.IsNullOrWhiteSpace(data.PlanName)
          ? string.IsNullOrWhiteSpace(tariffName) ? planCode : tariffName
          : data.PlanName,
        PlanPriceUsd = data.PlanPriceUsd,
        UsageUsedPercent = data.UsageUsedPercent,
        RenewsAtUtc = data.RenewsAtUtc,
        HasAiSubscription = isDev || hasAiSubscription,
        CanExportRemote = isDev || data.CanExportRemote || isExportOnly,
        CanExportLocal = isDev || data.CanExportLocal,
        IsDev = isDev
      };
    }

    /// <summary>
    /// Unlike the status lookup, the HTTP status code is not checked. Every body is parsed, so an
    /// error response with a Message can supply result.Message. If both URLs are the same after
    /// Distinct, only one request is made. Exceptions, including those from malformed JSON, are
    /// swallowed and the next endpoint is tried.
    /// </summary>
    private bool TryChargeDesktopGenerationFromApi(int totalEntityPropertyCount, int? buildTaskId, out DesktopGenerationChargeResult result)
    {
      result = new DesktopGenerationChargeResult
      {
        TotalEntityPropertyCount = Math.Max(0, totalEntityPropertyCount)
      };

      var endpoints = new[]
      {
        _session.ApiUri.TrimEnd('/') + "/aigeneration/desktop/charge",
        _session.RootUri.TrimEnd('/') + "/api/aigeneration/desktop/charge"
      }.Distinct(StringComparer.OrdinalIgnoreCase);

      // The request body is serialized once and reused for each endpoint attempt.
      string payload = JsonSerializer.Serialize(new
      {
        TotalEntityPropertyCount = result.TotalEntityPropertyCount,
        BuildTaskId = buildTaskId
      });

      foreach (string endpoint in endpoints)
      {
        try
        {
          // A new StringContent is built for each attempt because the using statement disposes it
          // when the iteration ends.
          using var content = new StringContent(payload, Encoding.UTF8, "application/json");
          HttpResponseMessage response = _session.AuthenticatedClient.PostAsync(endpoint, content).Result;
          string responseBody = response.Content.ReadAsStringAsync().Result;
          if (!TryParseDesktopChargeResponse(responseBody, out DesktopGenerationChargeResult parsed, out string errorMessage))
          {
            if (!string.IsNullOrWhiteSpace(errorMessage))
              result.Message = errorMessage;
            continue;
          }

          result = parsed;
          return true;
        }
        catch
        {
        }
      }

      return false;
    }

    /// <summary>
    /// Uploads the archive as a multipart form: an "archive" part typed application/zip, plus a
    /// trimmed "solutionName" part when a name is given. The file is reopened for each endpoint
    /// attempt. A response counts as success only if it carries a positive BuildTaskId.
    /// </summary>
    private bool TryRegisterDesktopGenerationArtifactFromApi(string archiveFilePath, string solutionName, out DesktopGenerationArtifactResult result)
    {
      result = new DesktopGenerationArtifactResult
      {
        FileName = Path.GetFileName(archiveFilePath)
      };

      var endpoints = new[]
      {
        _session.ApiUri.TrimEnd('/') + "/aigeneration/desktop/register-artifact",
        _session.RootUri.TrimEnd('/') + "/api/aigeneration/desktop/register-artifact"
      }.Distinct(StringComparer.OrdinalIgnoreCase);

      foreach (string endpoint in endpoints)
      {
        try
        {
          // The form, the file stream and the stream content are all disposed at the end of each
          // iteration, so the file is closed before the next endpoint is tried.
          using var content = new MultipartFormDataContent();
          using FileStream fileStream = File.OpenRead(archiveFilePath);
          using var fileContent = new StreamContent(fileStream);
          fileContent.Headers.ContentType = new MediaTypeHeaderValue("application/zip");
          content.Add(fileContent, "archive", Path.GetFileName(archiveFilePath));
          if (!string.IsNullOrWhiteSpace(solutionName))
            content.Add(new StringContent(solutionName.Trim()), "solutionName");

          HttpResponseMessage response = _session.AuthenticatedClient.PostAsync(endpoint, content).Result;
          string responseBody = response.Content.ReadAsStringAsync().Result;
          if (!TryParseDesktopArtifactResponse(responseBody, out DesktopGenerationArtifactResult parsed, out string errorMessage))
          {
            if (!string.IsNullOrWhiteSpace(errorMessage))
              result.Message = errorMessage;
            continue;
          }

          result = parsed;
          return true;
        }
        catch
        {
        }
      }

      return false;
    }

    /// <summary>
    /// Checks in this order: a non-object root is rejected; a Type that is present but not a
    /// success returns the server message; then the charge fields are looked for in Data, then
    /// data, then the root itself.
    /// </summary>
    private static bool TryParseDesktopChargeResponse(string? payload, out DesktopGenerationChargeResult data, out string errorMessage)
    {
      data = new DesktopGenerationChargeResult();
      errorMessage = string.Empty;

      if (string.IsNullOrWhiteSpace(payload))
        return false;

      using JsonDocument document = JsonDocument.Parse(payload);
      if (document.RootElement.ValueKind != JsonValueKind.Object)
        return false;

      JsonElement root = document.RootElement;
      if (TryGetProperty(root, "Type", out JsonElement typeElement) && !IsSuccessfulResultType(typeElement))
      {
        errorMessage = ReadStringProperty(root, "Message", "message");
        return false;
      }

      if (TryGetProperty(root, "Data", out JsonElement payloadElement) &&
          payloadElement.ValueKind == JsonValueKind.Object &&
          TryReadDesktopChargePayload(payloadElement, out data))
      {
        return true;
      }

      if (TryGetProperty(root, "data", out payloadElement) &&
          payloadElement.ValueKind == JsonValueKind.Object &&
          TryReadDesktopChargePayload(payloadElement, out data))
      {
        return true;
      }

      // The root itself counts as the payload when it carries the cost property directly.
      if (TryReadDesktopChargePayload(root, out data))
        return true;

      errorMessage = ReadStringProperty(root, "Message", "message");
      return false;
    }

    /// <summary>
    /// Same order of checks as TryParseDesktopChargeResponse, but the payload must carry a positive
    /// build task id.
    /// </summary>
    private static bool TryParseDesktopArtifactResponse(string? payload, out DesktopGenerationArtifactResult data, out string errorMessage)
    {
      data = new DesktopGenerationArtifactResult();
      errorMessage = string.Empty;

      if (string.IsNullOrWhiteSpace(payload))
        return false;

      using JsonDocument document = JsonDocument.Parse(payload);
      if (document.RootElement.ValueKind != JsonValueKind.Object)
        return false;

      JsonElement root = document.RootElement;
      if (TryGetProperty(root, "Type", out JsonElement typeElement) && !IsSuccessfulResultType(typeElement))
      {
        errorMessage = ReadStringProperty(root, "Message", "message");
        return false;
      }

      if (TryGetProperty(root, "Data", out JsonElement payloadElement) &&
          payloadElement.ValueKind == JsonValueKind.Object &&
          TryReadDesktopArtifactPayload(payloadElement, out data))
      {
        return true;
      }

      if (TryGetProperty(root, "data", out payloadElement) &&
          payloadElement.ValueKind == JsonValueKind.Object &&
          TryReadDesktopArtifactPayload(payloadElement, out data))
      {
        return true;
      }

      if (TryReadDesktopArtifactPayload(root, out data))
        return true;

      errorMessage = ReadStringProperty(root, "Message", "message");
      return false;
    }

    /// <summary>
    /// Only GenerationTokenCost is required. Every other field is 0, false or empty when missing,
    /// and a BuildTaskId of 0 or below becomes null.
    /// </summary>
    private static bool TryReadDesktopChargePayload(JsonElement source, out DesktopGenerationChargeResult data)
    {
      data = new DesktopGenerationChargeResult();
      if (!TryGetProperty(source, "GenerationTokenCost", out JsonElement costElement) && !TryGetProperty(source, "generationTokenCost", out costElement))
        return false;

      data = new DesktopGenerationChargeResult
      {
        BuildTaskId = ReadNullableIntProperty(source, "BuildTaskId", "buildTaskId"),
        TotalEntityPropertyCount = ReadIntProperty(source, "TotalEntityPropertyCount", "totalEntityPropertyCount"),
        GenerationTokenCost = ReadInt(costElement),
        ChargedAmount = ReadIntProperty(source, "ChargedAmount", "chargedAmount"),
        RemainingTokenDebt = ReadIntProperty(source, "RemainingTokenDebt", "remainingTokenDebt"),
        TokenBalance = ReadIntProperty(source, "TokenBalance", "tokenBalance"),
        IsUnlimitedTokens = ReadBoolProperty(source, "IsUnlimitedTokens", "isUnlimitedTokens"),
        IsCharged = ReadBoolProperty(source, "IsCharged", "isCharged"),
        ChargeStatus = ReadStringProperty(source, "ChargeStatus", "chargeStatus"),
        Message = ReadStringProperty(source, "Message", "message")
      };

      return true;
    }

    /// <summary>
    /// BuildTaskId must be present and above zero. A string such as "17" is read as 17 by ReadInt,
    /// while 0 or a non-numeric value rejects the payload even though data is still filled in.
    /// </summary>
    private static bool TryReadDesktopArtifactPayload(JsonElement source, out DesktopGenerationArtifactResult data)
    {
      data = new DesktopGenerationArtifactResult();
      if (!TryGetProperty(source, "BuildTaskId", out JsonElement buildTaskIdElement) && !TryGetProperty(source, "buildTaskId", out buildTaskIdElement))
        return false;

      data = new DesktopGenerationArtifactResult
      {
        BuildTaskId = ReadInt(buildTaskIdElement),
        ProjectFileId = ReadNullableIntProperty(source, "ProjectFileId", "projectFileId"),
        GeneratedFileId = ReadNullableIntProperty(source, "GeneratedFileId", "generatedFileId"),
        Source = ReadStringProperty(source, "Source", "source"),
        FileName = ReadStringProperty(source, "FileName", "fileName"),
        Message = ReadStringProperty(source, "Message", "message")
      };

      return data.BuildTaskId > 0;
    }

    /// <summary>
    /// Follows the same Type, Data, data and root order as the desktop parsers, but returns no
    /// error message.
    /// </summary>
    private static bool TryParseTariffStatusResponse(string? payload, out TariffStatusPayload? data)
    {
      data = null;
      if (string.IsNullOrWhiteSpace(payload))
        return false;

      using JsonDocument document = JsonDocument.Parse(payload);
      if (document.RootElement.ValueKind != JsonValueKind.Object)
        return false;

      JsonElement root = document.RootElement;
      if (TryGetProperty(root, "Type", out JsonElement typeElement) && !IsSuccessfulResultType(typeElement))
        return false;

      if (TryGetProperty(root, "Data", out JsonElement payloadElement) &&
          payloadElement.ValueKind == JsonValueKind.Object &&
          TryReadTariffStatusPayload(payloadElement, out data))
      {
        return true;
      }

      if (TryGetProperty(root, "data", out payloadElement) &&
          payloadElement.ValueKind == JsonValueKind.Object &&
          TryReadTariffStatusPayload(payloadElement, out data))
      {
        return true;
      }

      if (TryReadTariffStatusPayload(root, out data))
        return true;

      return false;
    }

    /// <summary>
    /// The object is accepted when it has any of a token balance, a money balance or a plan name.
    /// Fields that are not found default to 0, false, empty or null. Because TryGetProperty already
    /// ignores case, each camelCase name only decides the order of lookup.
    /// </summary>
    private static bool TryReadTariffStatusPayload(JsonElement source, out TariffStatusPayload? data)
    {
      data = null;

      bool hasTokenBalance =
        TryGetProperty(source, "TokenBalance", out JsonElement tokenBalanceElement) ||
        TryGetProperty(source, "tokenBalance", out tokenBalanceElement);

      bool hasMonetaryBalance =
        TryGetProperty(source, "MonetaryBalance", out _) ||
        TryGetProperty(source, "monetaryBalance", out _) ||
        TryGetProperty(source, "MonetaryBalanceUsd", out _) ||
        TryGetProperty(source, "monetaryBalanceUsd", out _) ||
        TryGetProperty(source, "AiBalanceUsd", out _) ||
        TryGetProperty(source, "aiBalanceUsd", out _) ||
        TryGetProperty(source, "BalanceUsd", out _) ||
        TryGetProperty(source, "balanceUsd", out _) ||
        TryGetProperty(source, "Balance", out _) ||
        TryGetProperty(source, "balance", out _);

      bool hasTariffName =
        TryGetProperty(source, "TariffName", out _) ||
        TryGetProperty(source, "tariffName", out _) ||
        TryGetProperty(source, "ActiveAiPlan", out _) ||
        TryGetProperty(source, "activeAiPlan", out _) ||
        TryGetProperty(source, "PlanCode", out _) ||
        TryGetProperty(source, "planCode", out _);

      if (!hasTokenBalance && !hasMonetaryBalance && !hasTariffName)
        return false;

      // TariffName prefers TariffName and then ActiveAiPlan, while PlanCode prefers
      // MonetaryPlanCode and then ActiveAiPlan. So one payload holding both TariffName and
      // MonetaryPlanCode fills each field from a different source.
      data = new TariffStatusPayload
      {
        TokenBalance = hasTokenBalance ? ReadInt(tokenBalanceElement) : 0,
        IsUnlimitedTokens = ReadBoolProperty(source, "IsUnlimitedTokens", "isUnlimitedTokens"),
        MonetaryBalance = ReadDecimalProperty(source, "MonetaryBalance", "monetaryBalance", "MonetaryBalanceUsd", "monetaryBalanceUsd", "AiBalanceUsd", "aiBalanceUsd", "BalanceUsd", "balanceUsd", "Balance", "balance"),
        Currency = ReadStringProperty(source, "Currency", "currency"),
        TariffName = ReadStringProperty(source, "TariffName", "tariffName", "ActiveAiPlan", "activeAiPlan", "MonetaryPlanCode", "monetaryPlanCode", "PlanCode", "planCode"),
        PlanCode = ReadStringProperty(source, "MonetaryPlanCode", "monetaryPlanCode", "ActiveAiPlan", "activeAiPlan", "PlanCode", "planCode", "TariffName", "tariffName"),
        HasAiSubscription = ReadAnyBoolProperty(source, "HasAiSubscription", "hasAiSubscription", "CanUseAi", "canUseAi", "AiEnabled", "aiEnabled"),
        CanExportRemote = ReadAnyBoolProperty(source, "CanExportRemote", "canExportRemote", "CanExport", "canExport", "HasRemoteExport", "hasRemoteExport", "RemoteExportEnabled", "remoteExportEnabled"),
        CanExportLocal = ReadAnyBoolProperty(source, "CanExportLocal", "canExportLocal", "HasLocalExport", "hasLocalExport", "LocalExportEnabled", "localExportEnabled"),
        IsDev = ReadAnyBoolProperty(source, "IsDev", "isDev", "IsDeveloper", "isDeveloper"),
        PlanName = ReadStringProperty(source, "PlanName", "planName", "TariffName", "tariffName"),
        PlanPriceUsd = ReadDecimalProperty(source, "PlanPriceUsd", "planPriceUsd", "PriceUsd", "priceUsd"),
        UsageUsedPercent = ReadDecimalProperty(source, "UsageUsedPercent", "usageUsedPercent"),
        RenewsAtUtc = ReadDateTimeProperty(source, "ActiveAiPlanEndsAtUtc", "activeAiPlanEndsAtUtc", "DueDate", "dueDate", "RenewsAt", "renewsAt"),
        EntitlementsMissing =
          !HasAnyProperty(source,
            "HasAiSubscription", "hasAiSubscription",
            "CanUseAi", "canUseAi",
            "AiEnabled", "aiEnabled")
      };

      return true;
    }

    /// <summary>
    /// An exact name match is tried first. Failing that, the first property whose name matches with
    /// case ignored is used. A non-object element returns false and the default element, whose
    /// Undefined kind makes the readers below return 0, false or empty.
    /// </summary>
    private static bool TryGetProperty(JsonElement element, string propertyName, out JsonElement value)
    {
      value = default;
      if (element.ValueKind != JsonValueKind.Object)
        return false;

      if (element.TryGetProperty(propertyName, out value))
        return true;

      foreach (JsonProperty property in element.EnumerateObject())
      {
        if (string.Equals(property.Name, propertyName, StringComparison.OrdinalIgnoreCase))
        {
          value = property.Value;
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// If neither name is found the value stays the default element, and ReadInt turns it into 0.
    /// </summary>
    private static int ReadIntProperty(JsonElement element, string pascalCaseName, string camelCaseName)
    {
      if (!TryGetProperty(element, pascalCaseName, out JsonElement value))
        TryGetProperty(element, camelCaseName, out value);

      return ReadInt(value);
    }

    /// <summary>
    /// A missing, zero, negative or non-numeric value becomes null; for example, 0 gives null and 5
    /// gives 5.
    /// </summary>
    private static int? ReadNullableIntProperty(JsonElement element, string pascalCaseName, string camelCaseName)
    {
      if (!TryGetProperty(element, pascalCaseName, out JsonElement value))
        TryGetProperty(element, camelCaseName, out value);

      int parsed = ReadInt(value);
      return parsed > 0 ? parsed : null;
    }

    private static bool ReadBoolProperty(JsonElement element, string pascalCaseName, string camelCaseName)
    {
      if (!TryGetProperty(element, pascalCaseName, out JsonElement value))
        TryGetProperty(element, camelCaseName, out value);

      return ReadBool(value);
    }

    /// <summary>
    /// The first name that is present decides, even when its value is false or cannot be read. For
    /// example, a CanExportRemote of false wins over a later CanExport of true.
    /// </summary>
    private static bool ReadAnyBoolProperty(JsonElement element, params string[] names)
    {
      foreach (string name in names)
      {
        if (TryGetProperty(element, name, out JsonElement value))
          return ReadBool(value);
      }

      return false;
    }

    private static bool HasAnyProperty(JsonElement element, params string[] names)
    {
      return names.Any(name => TryGetProperty(element, name, out _));
    }

    /// <summary>
    /// Unlike ReadAnyBoolProperty, a present value that cannot be read is skipped and the next name
    /// is tried. Numbers and invariant-culture strings such as "12.50" are accepted. If no name
    /// yields a number the result is 0.
    /// </summary>
    private static decimal ReadDecimalProperty(JsonElement element, params string[] names)
    {
      foreach (string name in names)
      {
        if (!TryGetProperty(element, name, out JsonElement value))
          continue;

        if (value.ValueKind == JsonValueKind.Number && value.TryGetDecimal(out decimal numericValue))
          return numericValue;

        if (value.ValueKind == JsonValueKind.String && decimal.TryParse(value.GetString(), NumberStyles.Number, CultureInfo.InvariantCulture, out numericValue))
          return numericValue;
      }

      return 0m;
    }

    /// <summary>
    /// RoundtripKind keeps a Z or an offset in the text. ToUniversalTime then treats a time without
    /// an offset as local before converting it. Strings that do not parse, and values that are not
    /// strings, are skipped.
    /// </summary>
    private static DateTime? ReadDateTimeProperty(JsonElement element, params string[] names)
    {
      foreach (string name in names)
      {
        if (!TryGetProperty(element, name, out JsonElement value))
          continue;

        if (value.ValueKind == JsonValueKind.String && DateTime.TryParse(value.GetString(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime parsed))
          return parsed.ToUniversalTime();
      }

      return null;
    }

    /// <summary>
    /// Values that are not strings are skipped, so a numeric or null value never ends the search.
    /// Empty is returned when no name gives a string.
    /// </summary>
    private static string ReadStringProperty(JsonElement element, params string[] propertyNames)
    {
      foreach (string propertyName in propertyNames)
      {
        if (!TryGetProperty(element, propertyName, out JsonElement value))
          continue;

        if (value.ValueKind == JsonValueKind.String)
          return value.GetString() ?? string.Empty;
      }

      return string.Empty;
    }

    /// <summary>
    /// Success is "Success" in any case, the string "1", or the number 1. Every other value, such
    /// as 0 or "Error", counts as a failure.
    /// </summary>
    private static bool IsSuccessfulResultType(JsonElement typeElement)
    {
      if (typeElement.ValueKind == JsonValueKind.String)
      {
        string value = typeElement.GetString();
        return string.Equals(value, "Success", StringComparison.OrdinalIgnoreCase)
          || string.Equals(value, "1", StringComparison.OrdinalIgnoreCase);
      }

      return typeElement.ValueKind == JsonValueKind.Number
        && typeElement.TryGetInt32(out int numericValue)
        && numericValue == 1;
    }

    /// <summary>
    /// Accepts a number that fits in Int32 or a string that int.TryParse reads with the current
    /// culture. A fractional number such as 2.5, null or a missing value gives 0.
    /// </summary>
    private static int ReadInt(JsonElement value)
    {
      if (value.ValueKind == JsonValueKind.Number && value.TryGetInt32(out int intValue))
        return intValue;
      if (value.ValueKind == JsonValueKind.String && int.TryParse(value.GetString(), out intValue))
        return intValue;
      return 0;
    }

    /// <summary>
    /// Accepts the true and false literals, the strings "true" and "false" in any case, and the
    /// number 1 as true. Every other number, string or kind gives false.
    /// </summary>
    private static bool ReadBool(JsonElement value)
    {
      if (value.ValueKind == JsonValueKind.True)
        return true;
      if (value.ValueKind == JsonValueKind.False)
        return false;
      if (value.ValueKind == JsonValueKind.String && bool.TryParse(value.GetString(), out bool parsed))
        return parsed;
      if (value.ValueKind == JsonValueKind.Number && value.TryGetInt32(out int numeric))
        return numeric == 1;
      return false;
    }

    private static bool IsUnlimitedTariffName(string tariffName)
    {
      return IsDevEntitlementName(tariffName);
    }

    /// <summary>
    /// The value is trimmed and then tested. " Dev " and "DEV" match exactly, any text containing
    /// "dev tariff" matches, and "Developer" does not.
    /// </summary>
    private static bool IsDevEntitlementName(string value)
    {
      if (string.IsNullOrWhiteSpace(value))
        return false;

      string normalized = value.Trim();
      return string.Equals(normalized, "DEV", StringComparison.OrdinalIgnoreCase)
        || string.Equals(normalized, "Dev", StringComparison.OrdinalIgnoreCase)
        || normalized.IndexOf("dev tariff", StringComparison.OrdinalIgnoreCase) >= 0;
    }

    /// <summary>
    /// Holds the raw fields parsed from a status response before ToTariffStatus works out the final
    /// flags. EntitlementsMissing exists only here, where it records that no AI flag was sent at
    /// all.
    /// </summary>
    private sealed class TariffStatusPayload
    {
      public int TokenBalance { get; set; }
      public bool IsUnlimitedTokens { get; set; }
      public string? TariffName { get; set; }
      public string? PlanCode { get; set; }
      public string? PlanName { get; set; }
      public decimal PlanPriceUsd { get; set; }
      public decimal UsageUsedPercent { get; set; }
      public DateTime? RenewsAtUtc { get; set; }
      public decimal MonetaryBalance { get; set; }
      public string? Currency { get; set; }
      public bool HasAiSubscription { get; set; }
      public bool CanExportRemote { get; set; }
      public bool CanExportLocal { get; set; }
      public bool IsDev { get; set; }
      public bool EntitlementsMissing { get; set; }
    }
  }
}
