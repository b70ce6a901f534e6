/*
 * Queries the SEMRush HTTP API for a domain's rank metrics and copies them onto a Domain object.
 * The constructor stores an API key and an optional database code and sets process-wide
 * ServicePointManager options. GetRank builds a domain_ranks request, taking the database from
 * GetDatabase when none was stored. It parses the second line of the semicolon-separated reply
 * into the Domain's SEMRush fields, or writes error text into SEMRushDomain. The static
 * AvailableCredits makes its own request for the remaining API units and reports every failure as
 * -9999.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;

namespace AltaRio.Core.ThirdPartyMetrics
{
  public class SEMRushClient
  {
    #region Private Members
    private readonly string _apiKey;
    /// <summary>
    /// When null or empty, GetRank derives a database for each domain from its TLD instead of using
    /// this value.
    /// </summary>
    private readonly string _database;
    #endregion

    public SEMRushClient(string apiKey, string database)
    {
      _apiKey = apiKey;
      _database = database;

      // ServicePointManager settings are static, so they affect every HTTP request in the process
      // from here on. Assigning Tls12 replaces the allowed protocol set rather than adding to it.
      ServicePointManager.Expect100Continue = false;
      ServicePointManager.SecurityProtocol  = SecurityProtocolType.Tls12;
    }

    /// <summary>
    /// Static, so it can run before any instance exists; the ServicePointManager settings above
    /// then apply only if a client was constructed earlier. -9999 covers an empty body, a
    /// non-integer body and any exception alike.
    /// </summary>
    public static int AvailableCredits(string apiKey)
    {
      string reqString = string.Format("https://www.semrush.com/users/countapiunits.html?key={0}", apiKey);
            
      try
      {
        using (var client = new WebClient())
        {
          string response = client.DownloadString(reqString);

          if (string.IsNullOrEmpty(response))
          {
            return -9999;
          }
          else
          {
            int credits;
            // With the default integer style, surrounding whitespace is accepted, so a body such
            // as "1500\n" parses to 1500.
            if (int.TryParse(response, out credits))
            {
              return credits;
            }
            else
            {
              return -9999;
            }
          }
        }
      }
      catch (Exception)
      {
        return -9999;
      }
    }

    /// <summary>
    /// Returns true when a reply arrived, even if it was an API error recorded in SEMRushDomain.
    /// Returns false only when an exception was caught, including parse failures below.
    /// </summary>
    public bool GetRank(Domain domain)
    {
      bool result = false;

      try
      {
        // A database given to the constructor takes precedence over the per-domain TLD lookup.
        string db = (string.IsNullOrEmpty(_database)) ? GetDatabase(domain.Tld) : _database;

        string dbparam = string.Format("&database={0}", db);
        string reqString = string.Format("https://api.semrush.com/?type=domain_ranks&key={0}&export_columns=Db,Dn,Rk,Or,Ot,Oc,Ad,At,Ac&domain={1}{2}", _apiKey, domain.Host, dbparam);

        using (var client = new WebClient())
        {
          string response = client.DownloadString(reqString);

          // Check the API returned something
          if (string.IsNullOrEmpty(response))
          {
            domain.SEMRushDomain = "API ERROR - No Response";
            return true;
          }

          // Check the API didn't return an error specific to SEMRush
          if (response.StartsWith("ERROR 50 ::"))
          {
            domain.SEMRushDomain = "Region not in Database";
            return true;
          }

          // Check the API didn't return any other kind of error
          if (response.StartsWith("ERROR"))
          {
            domain.SEMRushDomain = response;
            return true;
          }

          // The first line is skipped and only the second is read. RemoveEmptyEntries drops blank
          // lines such as the one after a trailing newline, so "header\nus;example.com;..." gives
          // exactly two entries.
          var returnedValues = response.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

          // Check that data was returned
          if (returnedValues.Length < 2)
          {
            domain.SEMRushDomain = "API ERROR - No data returned";
            return true;
          }

          // Any field that is not an integer or is outside Int32 range makes Int32.Parse throw.
          // Fewer than nine fields makes indexing throw. Either exception reaches the general
          // catch, which returns false.
          string[] data = returnedValues[1].Split(';');

          domain.SEMRushDatabase = data[0];
          domain.SEMRushDomain = data[1];
          domain.SEMRushRank = Int32.Parse(data[2]);
          domain.SEMRushOrganicKeywords = Int32.Parse(data[3]);
          domain.SEMRushOrganicTraffic = Int32.Parse(data[4]);
          domain.SEMRushOrganicCost = Int32.Parse(data[5]);
          domain.SEMRushAdwordsKeywords = Int32.Parse(data[6]);
          domain.SEMRushAdwordsTraffic = Int32.Parse(data[7]);
          domain.SEMRushAdwordsCost = Int32.Parse(data[8]);

          result = true;
        }
      }
      catch (WebException e)
      {
        // WebException covers HTTP error statuses and connection failures. When the server sent a
        // response, its trimmed body becomes the error text; the inner try keeps a failure while
        // reading that body from escaping the method.
        try
        {
          if (e.Response != null)
          {
            using (var r = (HttpWebResponse)e.Response)
            {
              using (StreamReader reader = new StreamReader(r.GetResponseStream()))
              {
                string reply = reader.ReadToEnd();

                if (!string.IsNullOrEmpty(reply))
                {
                  domain.SEMRushDomain = reply.Trim();
                }
                else
                {
                  domain.SEMRushDomain = "API ERROR - Check your API KEY is correct";
                }
              }
            }
          }
          else
          {
            // No response object means the request never got an HTTP reply, so only the generic
            // message can be given.
            domain.SEMRushDomain = "API ERROR - Check your API KEY is correct";
          }

        }
        catch (Exception)
        {
          domain.SEMRushDomain = "API ERROR - Check your API KEY is correct";
        }

        // Every WebException path reports false, whatever text was stored.
        return false;
      }
      catch (Exception)
      {
        domain.SEMRushDomain = "API ERROR - Check your API KEY is correct";
        return false;
      }
      finally
      {
        // Runs on every exit from the try, including the early returns above, so IsFinished is set
        // whether the lookup succeeded or not.
        domain.IsFinished = true;
      }
      return result;
    }

    /// <summary>
    /// Derives the SEMRush database to use (region) by the TLD of the querying domain.
    /// </summary>
    /// <param name="tld">Top-Level Domain</param>
    /// <returns>String identifying the database</returns>
    private string GetDatabase(string tld)
    {
      // Null is replaced by an empty string so Split does not throw; that empty ending is then
      // mapped to "us" below.
      string ending = (tld ?? string.Empty).Split('.').Last();


      // An empty TLD and "com" both map to "us" before the switch is reached.
      if ((string.IsNullOrEmpty(tld)) || (ending == "com")) { return "us"; }      

      // Each listed code is returned unchanged as the database name; any other ending is mapped to
      // "us".
      switch (ending)
      {
        case "us":
          return ending;
        case "uk":
          return ending;
        case "ae":
          return ending;
        case "af":
          return ending;
        case "al":
          return ending;
        case "am":
          return ending;
        case "ao":
          return ending;
        case "ar":
          return ending;
        case "at":
          return ending;
        case "au":
          return ending;
        case "az":
          return ending;
        case "ba":
          return ending;
        case "bd":
          return ending;
        case "be":
          return ending;
        case "bg":
          return ending;
        case "bh":
          return ending;
        case "bn":
          return ending;
        case "bo":
          return ending;
        case "br":
          return ending;
        case "bs":
          return ending;
        case "bw":
          return ending;
        case "by":
          return ending;
        case "bz":
          return ending;
        case "ca":
          return ending;
        case "cd":
          return ending;
        case "ch":
          return ending;
        case "cl":
          return ending;
        case "cm":
          return ending;
        case "co":
          return ending;
        case "cr":
          return ending;
        case "cv":
          return ending;
        case "cy":
          return ending;
        case "cz":
          return ending;
        case "de":
          return ending;
        case "dk":
          return ending;
        case "do":
          return ending;
        case "dz":
          return ending;
        case "ec":
          return ending;
        case "ee":
          return ending;
        case "eg":
          return ending;
        case "es":
          return ending;
        case "et":
          return ending;
        case "fi":
          return ending;
        case "fr":
          return ending;
        case "ge":
          return ending;
        case "gh":
          return ending;
        case "gr":
          return ending;
        case "gt":
          return ending;
        case "gy":
          return ending;
        case "hk":
          return ending;
        case "hn":
          return ending;
        case "hr":
          return ending;
        case "ht":
          return ending;
        case "hu":
          return ending;
        case "id":
          return ending;
        case "ie":
          return ending;
        case "il":
          return ending;
        case "in":
          return ending;
        case "is":
          return ending;
        case "it":
          return ending;
        case "jm":
          return ending;
        case "jo":
          return ending;
        case "jp":
          return ending;
        case "kh":
          return ending;
        case "kr":
          return ending;
        case "kw":
          return ending;
        case "kz":
          return ending;
        case "lb":
          return ending;
        case "lk":
          return ending;
        case "lt":
          return ending;
        case "lu":
          return ending;
        case "ly":
          return ending;
        case "ma":
          return ending;
        case "md":
          return ending;
        case "me":
          return ending;
        case "mg":
          return ending;
        case "mn":
          return ending;
        case "mt":
          return ending;
        case "mu":
          return ending;
        case "mx":
          return ending;
        case "my":
          return ending;
        case "mz":
          return ending;
        case "na":
          return ending;
        case "ng":
          return ending;
        case "ni":
          return ending;
        case "nl":
          return ending;
        case "no":
          return ending;
        case "np":
          return ending;
        case "nz":
          return ending;
        case "om":
          return ending;
        case "pe":
          return ending;
        case "ph":
          return ending;
        case "pl":
          return ending;
        case "pt":
          return ending;
        case "py":
          return ending;
        case "ro":
          return ending;
        case "rs":
          return ending;
        case "ru":
          return ending;
        case "sa":
          return ending;
        case "se":
          return ending;
        case "sg":
          return ending;
        case "si":
          return ending;
        case "sk":
          return ending;
        case "sn":
          return ending;
        case "sv":
          return ending;
        case "th":
          return ending;
        case "tn":
          return ending;
        case "tr":
          return ending;
        case "tt":
          return ending;
        case "ua":
          return ending;
        case "uy":
          return ending;
        case "ve":
          return ending;
        case "vn":
          return ending;
        case "za":
          return ending;
        case "zm":
          return ending;
        case "zw":
          return ending;
        // Endings not listed above, such as "net" or "org", use the "us" database.
        default:
          return "us";
      }
    }
  }
}
