/*
 * Builds the JSON tree for an exported module's appsettings file from that module's configuration,
 * through one extension method on Module. The isDevelopment flag picks between two variants: the
 * development one carries usable local values (API and web client URLs, real connection strings, a
 * local signing key), while the other carries placeholder strings and adds the Reports,
 * UserRegistration, FileStorages and Notifiers sections. Each section is filled by a nested
 * callback passed to JsonObj.SetProperty, and sections are set in the order the calls appear.
 */
using System;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.AppOptions.Json;
using SolveLix.CodeCruiser.Data.Contracts.Connections;
using SolveLix.CodeCruiser.Data.FileStorages;
using SolveLix.CodeCruiser.Data.FileStorages.Settings;


namespace SolveLix.CodeCruiser.Export.Services.Export
{
	internal static class AppSettingsExtensions
	{
		/// <summary>
		/// Key written first in every file storage and notifier item, holding the settings kind as
		/// its enum name.
		/// </summary>
		private const string TypeProperty = "Type";

		/// <summary>
		/// Returns a fresh JsonObj on each call, so nothing is shared between the development and
		/// non-development builds.
		/// </summary>
		public static JsonObj GetAppsettingsJson(this Module module, bool isDevelopment = false) =>
			new JsonObj()
				.SetProperty("App", options =>
				{
					var apiUriBuilder = new UriBuilder(module.DevelopmentApiHost) { Port = module.ApiPort };
					var webClientUriBuilder = new UriBuilder(module.DevelopmentWebClientHost) { Port = module.WebClientAngularPort };
					// Name and InstanceName are written only outside development, and InstanceName
					// is left empty for the deployer to fill.
					options
						.If(!isDevelopment, o => o
							.SetProperty("Name", module.NamespacePrefix)
							.SetProperty("InstanceName", string.Empty)
						)
						.SetProperty("WebServerUrl", isDevelopment ? apiUriBuilder.ToString().TrimEnd(' ', '/') : "-web server url-")
						.SetProperty("WebClientUrl", isDevelopment ? webClientUriBuilder.ToString().TrimEnd(' ', '/') : "-web client url-");
				})
				.SetProperty("ConnectionStrings", options =>
				{
					// Development copies each connection's actual string. Otherwise every
					// connection gets a placeholder built from its name, so a connection named
					// "Main" yields "-Main db connection-".
					if (isDevelopment)
					{
						foreach (var connection in module.DatabaseConnections)
						{
							options.SetProperty(connection.Name, connection.Settings.ConnectionString);
						}
					}
					else
					{
						foreach (var connection in module.DatabaseConnections)
						{
							options.SetProperty(connection.Name, $"-{connection.Name} db connection-");
						}
					}
				})
				.SetProperty("Auth", options =>
				{
					// Basic and Keycloak pass !isDevelopment as SetProperty's condition argument,
					// the same flag that gates the other non-development-only parts.
					options.SetProperty("Basic", !isDevelopment, x => x.SetProperty("Enabled", false));
					// In development only IssuerSigningKey is written under Standard. Otherwise
					// the expirations use TimeSpan's d.hh:mm:ss form: ten minutes for access
					// tokens and thirty days for refresh tokens.
					options.SetProperty("Standard", x => x
							.If(!isDevelopment, o => o
								.SetProperty("Enabled", true)
								.SetProperty("AccessTokenExpiration", "0.00:10:00")
								.SetProperty("RefreshTokenExpiration", "30.00:00:00")
								.SetProperty("Issuer", module.NamespacePrefix)
								.SetProperty("Audience", $"{module.NamespacePrefix}.App"))
							.SetProperty("IssuerSigningKey", !isDevelopment ? "-issuer signing key-" : "issuer signing key for local development")
					);
					// Keycloak is emitted switched off, with placeholders for every value it
					// needs.
					options.SetProperty("Keycloak", !isDevelopment, x => x.SetProperty("Enabled", false).SetProperty("Url", "-keycloak identity provider domain url-")
						.SetProperty("Realm", "-keycloak realm-")
						.SetProperty("ClientId", "-keycloak client id-")
						.SetProperty("ClientSecret", "-keycloak client secret-"));
				})
				.SetProperty("Mcp", options => options
					.SetProperty("Enabled", module.McpAppsettingsEnabled)
					.SetProperty("ExposeSystemObjects", module.McpExposeSystemObjects)
					.SetProperty("AllowActions", module.McpAppsettingsAllowActions)
					.SetProperty("AllowDelete", module.McpAppsettingsAllowDelete)
					.SetProperty("MaxPageSize", module.McpAppsettingsMaxPageSize)
					.SetProperty("EnableWriteTools", module.McpAppsettingsEnableWriteTools)
					.SetProperty("EnableQueryTools", module.McpAppsettingsEnableQueryTools)
					.SetProperty("EnableSchemaTools", module.McpAppsettingsEnableSchemaTools))
				.If(!isDevelopment, o => o
					.SetProperty("Reports", options => options
						.SetProperty("UpdaterPath", module.ReportsOriginServerPath)
						.SetProperty("Path","Reports\\")
						.SetProperty("CachePath", null!))
					.SetProperty("UserRegistration", options => options
						.SetProperty("EmailVerificationEnabled", module.UseEmailVerification)
						.SetProperty("AllowRegistration", module.AllowRegistration)
						.SetProperty("AllowPasswordRestore", module.AllowPasswordRestore)
						.SetProperty("PasswordSalt", module.PasswordSalt))
					.SetProperty("FileStorages", options =>
					{
						// With no storages configured, one FileSystem storage is synthesized. Its
						// name falls back to "DefaultStorage" when the default storage is null or
						// its name is blank. For prefix "Shop", the path becomes
						// "%TEMP%\CodeCruiser_Shop_Files".
						if (module.FileStorages.Count == 0)
						{
							var name = string.IsNullOrWhiteSpace(module.DefaultFileStorage?.Name)
								? "DefaultStorage"
								: module.DefaultFileStorage.Name;
							options
								.SetProperty("Default", name)
								.SetProperty("Items", items => items.SetProperty(name, settingsObj =>
								{
									settingsObj.SetProperty(TypeProperty, "FileSystem");
									settingsObj.SetProperty("Path", "%TEMP%\\CodeCruiser_" + module.NamespacePrefix + "_Files");
								}));

							// Returning here keeps the explicit-storage branch below from also
							// running, so the output has exactly one FileSystem item under the
							// default storage name.
							return;
						}

						// When no default storage is chosen, Default is written as an empty string
						// rather than omitted.
						var defName = module.DefaultFileStorage != null ? module.DefaultFileStorage.Name : string.Empty;
						options
							.SetProperty("Default", defName)
							.SetProperty("Items", items =>
							{
								foreach (var fileStorage in module.FileStorages)
								{
									items.SetProperty(fileStorage.Name, settingsObj =>
									{
										// The fields after Type depend on the concrete settings
										// class. A class not matched below throws
										// ArgumentOutOfRangeException, which aborts the whole
										// appsettings build.
										settingsObj.SetProperty(TypeProperty, fileStorage.Settings.Type.ToString("G"));
										switch (fileStorage.Settings)
										{
											case FileSystemFileStorageSettings settings:
												// FileSystem storages take their path from
												// GetStaticPath.
												settingsObj.SetProperty("Path", settings.GetStaticPath());
												break;
											case DatabaseFileStorageSettings settings:
												// A database storage without its own connection
												// falls back to the module's DefaultConnection, and
												// its connection is referenced by name only.
												settingsObj.SetProperty("ConnectionName", (settings.Connection ?? module.DefaultConnection!).Name);
												settingsObj.SetProperty("TableName", settings.TableName);
												break;
											case AzureBlobFileStorageSettings settings:
												settingsObj.SetProperty("ConnectionName", settings.Connection.Name);
												settingsObj.SetProperty("ContainerName", settings.ContainerName);
												break;
											// S3 storages write their credentials as stored in the
											// settings, not as placeholders.
											case S3FileStorageSettings settings:
												settingsObj.SetProperty("BucketName", settings.BucketName);
												settingsObj.SetProperty("AccessKey", settings.AccessKey);
												settingsObj.SetProperty("SecretKey", settings.SecretKey);
												settingsObj.SetProperty("Endpoint", settings.Endpoint);
												settingsObj.SetProperty("BasePath", settings.BasePath);
												break;
											// Custom storages copy each key/value pair as a
											// property of the item, after Type.
											case SolveLix.CodeCruiser.Data.FileStorages.Settings.CustomFileStorageSettings settings:
												foreach (var keyValuePair in settings.KeyValuePairs)
												{
													settingsObj.SetProperty(keyValuePair.Key, keyValuePair.Value);
												}

												break;
											default:
												throw new ArgumentOutOfRangeException();
										}
									});
								}
							});
					})
					.SetProperty("Notifiers", module.Notifiers.Count != 0, options =>
						{
							// Default is written with a null value, so no notifier is preselected
							// here.
							string? defName = null;
							options
								.SetProperty("Default", defName)
								.SetProperty("Items", items =>
								{
									foreach (var notifier in module.Notifiers)
									{
										items.SetProperty(notifier.Name, settingsObj =>
											{
												settingsObj.SetProperty(TypeProperty, notifier.Settings.Type.ToString("G"));
												switch (notifier.Settings)
												{
													// Email notifiers carry their SMTP host, port,
													// sender and password as stored in the settings.
													case SolveLix.CodeCruiser.Data.Notifiers.Settings.EmailNotifierSettings settings:
														settingsObj.SetProperty("Host", settings.Host);
														settingsObj.SetProperty("Port", settings.Port);
														settingsObj.SetProperty("FromEmail", settings.FromEmail);
														settingsObj.SetProperty("FromDisplayName", settings.FromDisplayName);
														settingsObj.SetProperty("Password", settings.Password);
														break;
													// SMS notifiers produce only the Type property.
													case SolveLix.CodeCruiser.Data.Notifiers.Settings.SmsNotifierSettings:
														break;
													// Custom notifiers copy their key/value pairs the
													// same way custom storages do.
													case SolveLix.CodeCruiser.Data.Notifiers.Settings.CustomNotifierSettings settings:
														foreach (var keyValuePair in settings.KeyValuePairs)
														{
															settingsObj.SetProperty(keyValuePair.Key, keyValuePair.Value);
														}

														break;
													default:
														// Any other notifier settings class stops the build,
														// matching the storage switch above.
														throw new ArgumentOutOfRangeException();
												}
											}
										);
									}
								});
						}));

	}
}
