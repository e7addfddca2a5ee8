/*
 * Wraps a JSON-over-HTTP contacts API under a base address, where the version segment defaults to
 * "v1". accessToken must run first: it posts credentials and stores the returned bearer token,
 * which every other call sends in its Authorization header. CreateContact, Delete and Contact each
 * make one request and turn errors into an HttpStatusCode, never letting a request failure escape.
 * Purge combines the private Contacts list fetch with Delete, looping until the list is empty or a
 * pass makes no progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using Newtonsoft.Json.Linq;


namespace ElteLor
{
  /// <summary>
  /// Sent to the server as its member name through ToString, so renaming a member changes the
  /// "mode" value in the access_token request.
  /// </summary>
  public enum contactlistmode
  {
    group,      // default.
    enterprise,
    auto
  }

	/// <summary>
	/// Lower-case, underscored property names let Json.NET map the server's contact keys by name
	/// when RootObject is deserialized.
	/// </summary>
	public class contact
	{
		public int id { get; set; }
		public string contact_type { get; set; }
		public string name { get; set; }
		public string company { get; set; }
		public string phone1 { get; set; }
		public string phone2 { get; set; }
		public string phone3 { get; set; }
		/// <summary>
		/// Typed as object so any JSON shape for the address field deserializes without error.
		/// </summary>
		public object address { get; set; }
		public string town { get; set; }
		public string postal_code { get; set; }
		public string website { get; set; }
		public string email { get; set; }
		public string notes { get; set; }
		public string created_at { get; set; }
		public string updated_at { get; set; }
	}

	/// <summary>
	/// Shape of the GET contacts reply; Contacts reads data.Count, so a reply without a data array
	/// fails there and is reported as zero contacts.
	/// </summary>
	public class RootObject
	{
		public List<object> errors { get; set; }
		public List<contact> data { get; set; }
	}

  class CCServerClientAPI
  {
    /// <summary>
    /// Null until accessToken succeeds.
    /// </summary>
    private string _bearer = null;
    private string _version = null;
    private Uri _baseURI = null;
    /// <summary>
    /// Built on each read by string concatenation, so a URI ending in "/api/v1/" results when
    /// version is "v1"; endpoint names are then appended directly.
    /// </summary>
    public Uri baseURI => new Uri(_baseURI + path + _version + "/");
    private string path = "/api/";

    public CCServerClientAPI(Uri HostAddress, string version = "v1")
    {
      _baseURI = HostAddress;
      _version = version;
    }

    /// <summary>
    /// A 200 reply stores access_token in _bearer. A WebException carrying a response returns the
    /// server's status, for example 401; one without a response, or any other exception, yields
    /// ExpectationFailed.
    /// </summary>
    internal HttpStatusCode accessToken(string username, string password, string partner, contactlistmode mode)
    {
      try
      {
        var request = WebRequest.Create(baseURI + "access_token") as HttpWebRequest;

        request.ContentType = "application/json";
        dynamic jObject = new JObject();
        jObject.username = username;
        jObject.password = password;
        jObject.partner = partner;
        // The enum name, e.g. "enterprise", not its number.
        jObject.mode = mode.ToString();

        var ser = new System.Text.UTF8Encoding();
        byte[] bytes = ser.GetBytes(jObject.ToString());
        request.ContentLength = bytes.Length;
        request.Method = "POST";
        request.GetRequestStream().Write(bytes, 0, bytes.Length);

        var httpResponse = request.GetResponse() as HttpWebResponse;
        Console.WriteLine("Content length is {0}", httpResponse.ContentLength);
        Console.WriteLine("Content type is {0}", httpResponse.ContentType);
        if (httpResponse.StatusCode == HttpStatusCode.OK)
        {
          var resReader = new System.IO.StreamReader(httpResponse.GetResponseStream(), System.Text.Encoding.UTF8);
          dynamic authenObj = Newtonsoft.Json.JsonConvert.DeserializeObject(resReader.ReadToEnd());
          httpResponse.Close();
          resReader.Close();
          // Throws if the body has no access_token; the general catch then turns that into
          // ExpectationFailed.
          _bearer = authenObj.access_token.ToString();

          return httpResponse.StatusCode;
        }
        return httpResponse.StatusCode;
      }
      catch (WebException ex)
      {
        if (ex.Response != null)
        {
          return ((HttpWebResponse)ex.Response).StatusCode;
        }
        return HttpStatusCode.ExpectationFailed;
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.Message);
        return HttpStatusCode.ExpectationFailed;
      }
    }

    /// <summary>
    /// Posts contactObject's ToString output as the body, so the caller must pass something whose
    /// ToString is JSON, such as a JObject. Reason is set on every path. _private is not read here.
    /// </summary>
    internal HttpStatusCode CreateContact(
      dynamic contactObject,
      bool _private,
      out string Reason)
    {
      try
      {
        var request = WebRequest.Create(baseURI + "contacts") as HttpWebRequest;

        request.ContentType = "application/json";

        // Failures while serializing or writing the body are kept apart from server failures, with
        // a suffix saying the preparation step failed.
        try
        {
          var ser = new System.Text.UTF8Encoding();
          byte[] bytes = ser.GetBytes(contactObject.ToString());

          request.Headers.Add(HttpRequestHeader.Authorization, "Bearer " + _bearer);
          request.ContentLength = bytes.Length;
          request.Method = "POST";
          request.GetRequestStream().Write(bytes, 0, bytes.Length);
        }
        catch (Exception ex0)
        {
          Reason = ex0.Message + ": Preparing Contact in JSON";
          return HttpStatusCode.ExpectationFailed;
        }

        var httpResponse = request.GetResponse() as HttpWebResponse;
        // Only 200 counts as created; other non-error codes such as 201 take the else branch.
        if (httpResponse.StatusCode == HttpStatusCode.OK)
        {
          var responseReader = new System.IO.StreamReader(httpResponse.GetResponseStream(), System.Text.Encoding.UTF8);
          // The reply is parsed but its result is discarded.
          Newtonsoft.Json.JsonConvert.DeserializeObject(responseReader.ReadToEnd());
          httpResponse.Close();
          responseReader.Close();

          Reason = "Created";
          return httpResponse.StatusCode;
        }
        else
        {
          httpResponse.Close();
          Reason = "Not Ok, but not an exception";
          return httpResponse.StatusCode;
        }
      }
      catch (WebException cx)
      {
        if (cx.Response != null)
        {
          HttpStatusCode hsc = ((HttpWebResponse)cx.Response).StatusCode;
          System.IO.Stream er = cx.Response.GetResponseStream();
          string rspString = new System.IO.StreamReader(er, System.Text.Encoding.UTF8).ReadToEnd();
          Console.WriteLine(rspString);
          cx.Response.Close();
          er.Close();

          // A server error body mentioning "already exists" collapses to a fixed Reason, so
          // callers can test for that one case; any other body is passed back verbatim.
          if (rspString.Contains("already exists"))
          {
            Reason = "Already Exists";
          }
          else
          {
            Reason = rspString;
          }
          return hsc;
        }
        Reason = "Ex.Resposne is Null";
        return HttpStatusCode.ExpectationFailed;
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.Message);
        Reason = ex.Message;
        return HttpStatusCode.ExpectationFailed;
      }
    }

    public HttpStatusCode Delete(int id)
    {
      try
      {
        var dr = WebRequest.Create(baseURI + "contacts/" + id.ToString()) as HttpWebRequest;

        dr.ContentType = "application/json";
        dr.Headers.Add(HttpRequestHeader.Authorization, "Bearer " + _bearer);
        dr.Method = "DELETE";
        // Five seconds; a timeout raises a WebException with no response, which maps to
        // ExpectationFailed below.
        dr.Timeout = 5000;

        // Timing can take a while when server is busy, if fails .. thats okay.
        var delResponse = dr.GetResponse() as HttpWebResponse;
        delResponse.Close();
        return delResponse.StatusCode;
      }
      catch (WebException wx)
      {
        if (wx.Response != null)
        {
          return ((HttpWebResponse)wx.Response).StatusCode;
        }
        return HttpStatusCode.ExpectationFailed;
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.Message);
        return HttpStatusCode.ExpectationFailed;
      }
    }

    /// <summary>
    /// Reports progress as text through callback. Example: a first pass finds 3 contacts, deletes 2
    /// and fails 1; the list is refetched, the 1 left fails again, successes is 0, and
    /// ExpectationFailed is returned. An empty first fetch returns OK at once.
    /// </summary>
    public HttpStatusCode Purge(Action<string> callback)
    {
      try
      {
        callback(" Purge starting.");
        RootObject jContacts;
        // Refetches the list after each pass and stops when it comes back empty or a pass deletes
        // nothing, since every later pass would find the same contacts. A failed fetch throws.
        while (Contacts(out jContacts) > 0)
        {
          callback("Found " + jContacts.data.Count.ToString());
          int id = 0;

          HttpStatusCode hsc;

          int successes = 0;
          int failures = 0;
          foreach (var d in jContacts.data)
          {
            id = d.id;
            hsc = Delete(id);
            // 200 and 204 count as success; any other reply is counted as a failure.
            if (hsc != HttpStatusCode.OK && hsc != HttpStatusCode.NoContent)
            {
              callback(hsc.ToString() + "While deleteing id (" + id + ")");
              failures++;
            }
            else
            {
              successes++;
            }
          }
          callback(successes.ToString() + " deleted ");
          callback(failures.ToString() + " failed to delete. ");
          // Checked per pass, so earlier successful passes do not prevent an ExpectationFailed
          // result.
          if (successes == 0)
          {
            return HttpStatusCode.ExpectationFailed;
          }
        }
        callback(" Purge Complete.");
        return HttpStatusCode.OK;
      }
      catch (WebException wx)
      {
        if (wx.Response != null)
        {
          return ((HttpWebResponse)wx.Response).StatusCode;
        }
        return HttpStatusCode.ExpectationFailed;
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.Message);
        return HttpStatusCode.ExpectationFailed;
      }
    }

    /// <summary>
    /// Returns the number of contacts in a single GET, with 0 when the reply can't be read; a failed
    /// request throws its WebException to Purge.
    /// </summary>
    private int Contacts(out RootObject results)
    {
      // Set first so the out parameter is assigned even on the paths that return 0.
      results = null;
      try
      {
        var request = WebRequest.Create(baseURI + "contacts") as HttpWebRequest;

        request.ContentType = "application/json";

        request.Headers.Add(HttpRequestHeader.Authorization, "Bearer " + _bearer);

        request.Method = "GET";
        var jResponse = request.GetResponse() as HttpWebResponse;
        var jsReader = new System.IO.StreamReader(jResponse.GetResponseStream(), System.Text.Encoding.UTF8);
        string json = jsReader.ReadToEnd();
        results = Newtonsoft.Json.JsonConvert.DeserializeObject<RootObject>(json);
        jResponse.Close();
        jsReader.Close();

        int c = 0;
        if (results != null)
        {
          c = results.data.Count;
        }
        else
        { c = 0; }
        return c;
      }
      catch (WebException)
      {
        throw;
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.Message);
        return 0;
      }
    }

    /// <summary>
    /// Returns a JSON string containing a record, or "{}" if not found.
    /// </summary>
    public HttpStatusCode Contact(int id, out string Contact)
    {
      // On success Contact holds the raw response body; any failure sets it to "{}", and the
      // status returned is the server's or ExpectationFailed.
      try
      {
        var request = WebRequest.Create(baseURI + "contacts/" + id.ToString()) as HttpWebRequest;

        request.ContentType = "application/json";

        request.Headers.Add(HttpRequestHeader.Authorization, "Bearer " + _bearer);

        request.Method = "GET";
        var jResponse = request.GetResponse() as HttpWebResponse;
        var jsReader = new System.IO.StreamReader(jResponse.GetResponseStream(), System.Text.Encoding.UTF8);
        Contact = jsReader.ReadToEnd();
        jResponse.Close();
        jsReader.Close();

        return jResponse.StatusCode;
      }
      catch (WebException yx)
      {
        // Assigned in both catch blocks because an out parameter must be set before the method
        // returns.
        Contact = "{}";
        if (yx.Response != null)
        {
          HttpStatusCode hsc = ((HttpWebResponse)yx.Response).StatusCode;
          return hsc;
        }
        return HttpStatusCode.ExpectationFailed;
      }
      catch (Exception ex)
      {
        Contact = "{}";
        Console.WriteLine(ex.Message);
        return HttpStatusCode.ExpectationFailed;
      }
    }

  }
}
