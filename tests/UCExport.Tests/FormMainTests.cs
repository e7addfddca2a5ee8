/*
 * xUnit tests that drive FormMain through its controls against a Python script server, started on
 * a free loopback port for user admin, password secret and partner acme. The constructor waits
 * until that port accepts connections and then shows the form; Dispose closes the form and kills
 * the server if it still runs. Helpers find controls by their designer names, click buttons, and
 * write a temporary CSV with a name,company,address header before calling ExportContacts directly,
 * which skips the file dialog. Assertions read the whole log text, so each test checks the lines
 * its own actions added, in order.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace UCExport.Tests
{
  /// <summary>
  /// Each test gets its own CC server stand-in on a free loopback port and a shown FormMain; Dispose ends both.
  /// </summary>
  public class FormMainTests : IDisposable
  {
    private readonly Process server;
    private readonly string host;
    private readonly FormMain form = new FormMain();

    public FormMainTests()
    {
      int port = FreePort();
      // Five levels up from the test output folder is taken as the root that holds
      // stubs/ccserver.py.
      string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../..");
      server = Process.Start(new ProcessStartInfo("python3", "\"" + root + "/stubs/ccserver.py\" " + port + " admin secret acme")
      {
        UseShellExecute = false
      });
      host = "http://localhost:" + port;
      // Retries every 50 ms; once tries reaches 100 the filter is false, so the 101st
      // SocketException escapes and fails the test instead of waiting forever.
      for (int tries = 0; ; tries++)
      {
        try
        {
          new TcpClient("localhost", port).Close();
          break;
        }
        catch (SocketException) when (tries < 100)
        {
          Thread.Sleep(50);
        }
      }
      form.Show();
    }

    public void Dispose()
    {
      form.Dispose();
      if (!server.HasExited)
      {
        server.Kill();
      }
    }

    private static int FreePort()
    {
      // Port 0 lets the system choose a free port, and the listener stops at once so that the
      // server can bind it.
      var listener = new TcpListener(IPAddress.Loopback, 0);
      listener.Start();
      int port = ((IPEndPoint)listener.LocalEndpoint).Port;
      listener.Stop();
      return port;
    }

    private T Find<T>(string name) where T : Control
    {
      // Searches nested controls too and takes the first match; an unknown name throws on the
      // empty array.
      return (T)form.Controls.Find(name, true)[0];
    }

    private string Log => Find<TextBox>("textBoxLog").Text;

    private void Click(string button)
    {
      Find<Button>(button).PerformClick();
    }

    private void SignIn(string hostAddress, string password)
    {
      Find<TextBox>("textBoxHost").Text = hostAddress;
      Find<TextBox>("textBoxUser").Text = "admin";
      Find<TextBox>("textBoxPassword").Text = password;
      Find<TextBox>("textBoxPartner").Text = "acme";
      Click("buttonSignIn");
    }

    private void Export(params string[] rows)
    {
      string file = Path.GetTempFileName();
      File.WriteAllLines(file, new[] { "name,company,address" }.Concat(rows));
      form.ExportContacts(file);
      File.Delete(file);
    }

    [Fact]
    public void SignInEnablesTheContactActionsOnlyWhenItReturnsOk()
    {
      SignIn("no address", "secret");
      Assert.Contains("Not a valid host address: no address", Log);
      // Nothing listens on localhost port 1, and the test expects that to come back as
      // ExpectationFailed rather than as an exception.
      SignIn("http://localhost:1", "secret");
      Assert.Contains("Sign in: ExpectationFailed", Log);
      SignIn(host, "wrong");
      Assert.Contains("Sign in: Unauthorized", Log);
      Assert.False(Find<Button>("buttonExport").Enabled);
      SignIn(host, "secret");
      Assert.EndsWith("Sign in: OK", Log.TrimEnd());
      Assert.True(Find<Button>("buttonExport").Enabled);
    }

    [Fact]
    public void ExportCountsCreatedExistingAndFailedRows()
    {
      SignIn(host, "secret");
      // Ann is created with a comma inside her quoted address, Bob is created, the second Ann is
      // reported as already existing, and the empty name fails, giving 2, 1 and 1.
      Export("Ann,Acme,\"1 Main St, Springfield\"", "Bob,Acme,", "Ann,Other,", ",NoName,");
      Assert.Contains("Failed to export : {\"errors\": [\"name is required\"]}", Log);
      Assert.Contains("Export: 2 created, 1 already existing, 1 failed.", Log);
      // Setting the id control's minimum to 1 raises its value to 1, so Show reads the first
      // created contact.
      Click("buttonShow");
      Assert.Contains("\"address\": \"1 Main St, Springfield\"", Log);
    }

    [Fact]
    public void ExportKeepsNonAsciiCharacters()
    {
      SignIn(host, "secret");
      Export("Kovács Béla,,");
      Click("buttonShow");
      Assert.Contains("Contact 1: OK {\"errors\": [], \"data\": {\"name\": \"Kovács Béla\"", Log);
    }

    [Fact]
    public void ShowAndDeleteOneContact()
    {
      SignIn(host, "secret");
      Export("Ann,Acme,Home");
      Click("buttonShow");
      Assert.Contains("Contact 1: OK {\"errors\": [], \"data\": {\"name\": \"Ann\", \"company\": \"Acme\"", Log);
      Click("buttonDelete");
      Assert.Contains("Delete 1: OK", Log);
      Click("buttonShow");
      Assert.Contains("Contact 1: NotFound {}", Log);
    }

    [Fact]
    public void PurgeDeletesEveryContact()
    {
      SignIn(host, "secret");
      Export("Ann,,", "Bob,,");
      Click("buttonPurge");
      Assert.Contains("Found 2", Log);
      Assert.EndsWith("Purge Complete." + Environment.NewLine + "Purge: OK", Log.TrimEnd());
      Click("buttonShow");
      Assert.Contains("Contact 1: NotFound {}", Log);
      // A failed listing is a failed purge, not an empty list.
      server.Kill();
      // Waiting for exit makes the next purge meet a closed port, and Dispose then skips Kill
      // because HasExited is true.
      server.WaitForExit();
      Click("buttonPurge");
      Assert.EndsWith(" Purge starting." + Environment.NewLine + "Purge: ExpectationFailed", Log.TrimEnd());
    }

    [Fact]
    public void PurgeStopsWhenAPassDeletesNothing()
    {
      // A server that lists one contact on its first three listings, and refuses every delete.
      int port = FreePort(), listings = 0;
      var refusingServer = new HttpListener();
      refusingServer.Prefixes.Add("http://localhost:" + port + "/");
      refusingServer.Start();
      // A background thread answers one request at a time, blocking in GetContext between them,
      // and dies with the test process.
      new Thread(() =>
      {
        while (true)
        {
          var context = refusingServer.GetContext();
          string method = context.Request.HttpMethod;
          // Only GET requests count as listings, so the sign-in POST and the DELETE attempts leave
          // the count alone.
          listings += method == "GET" ? 1 : 0;
          context.Response.StatusCode = method == "DELETE" ? 500 : 200;
          byte[] body = System.Text.Encoding.UTF8.GetBytes(method == "POST" ? "{\"access_token\": \"t\"}"
            : "{\"data\": [" + (listings <= 3 ? "{\"id\": 7}" : "") + "]}");
          context.Response.OutputStream.Write(body, 0, body.Length);
          context.Response.Close();
        }
      }) { IsBackground = true }.Start();
      SignIn("http://localhost:" + port, "secret");
      Click("buttonPurge");
      // The test expects the refused contact to be reported and the purge to end with
      // ExpectationFailed once a pass deletes nothing, rather than retrying contact 7 forever.
      Assert.EndsWith("1 failed to delete. " + Environment.NewLine + "Purge: ExpectationFailed", Log.TrimEnd());
    }
  }
}
