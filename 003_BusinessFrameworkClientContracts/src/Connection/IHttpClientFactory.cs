/*
 * Contract for a factory that creates HttpClient instances, applies an accept-language setting to
 * one, and classifies exceptions as session loss.
 */
using System;
using System.Net.Http;

namespace BusinessFramework.Client.Contracts.Connection
{
  public interface IHttpClientFactory
  {
    HttpClient Create();
    void SetAcceptLanguage(HttpClient httpClient);

    bool IsSessionLost(Exception exc);
  }
}
