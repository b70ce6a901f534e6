/*
 * Fetches a URL's rank and stores either the first returned page's rank or the error text on the
 * Url.
 */
using System;
using Newtonsoft.Json;
using AltaRio.Core.Apis;
using System.Web;
using AltaRio.Core.DbEntities;

namespace AltaRio.Core.ThirdPartyMetrics {
  public partial class AhrefsClient {

    internal void AhrefsRank(Url url) {
      // Once a blocking error is recorded, later calls copy its message without sending a request.
      if (this.Error) {
        url.AhrefsError = ErrorMessage;
        return;
      }

      var response = Get(string.Format(RankUrl, _accessToken, HttpUtility.UrlEncode(url.Uri.ToString())));

      if (response == null || response.pages == null) {
        if (response?.error != null) {
          url.AhrefsError = response.error;

          // These three errors mark the whole client as failed; any other error stays on this Url
          // only.
          switch (url.AhrefsError) {
            case "no credit":
            case "invalid token":
            case "internal error":
              ErrorMessage = response.error;
              Error = true;
              break;
          }
        }
        return;
      }

      // An empty pages list leaves AhrefsRank unchanged.
      if (response.pages.Count > 0) {
        url.AhrefsRank = response.pages[0].ahrefs_rank;
      }
    }
  }
}
