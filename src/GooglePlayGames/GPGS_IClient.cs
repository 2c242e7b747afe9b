/*
 * Declares internal contracts for building a platform configuration and a token client that
 * supplies email, ID and access tokens, plus a progress-report delegate with a success callback.
 */
namespace GooglePlayGames
{
  internal interface IClientImpl
  {
    Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();
    TokenClient CreateTokenClient(bool reset);
  }

  internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);

  internal interface TokenClient
  {
    void SetRationale(string rationale);
    string GetEmail();
    void GetIdToken(string serverClientId, System.Action<string> idTokenCallback);
    string GetAccessToken();
  }
}
