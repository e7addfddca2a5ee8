/*
 * Signs in to a contact server through CCServerClientAPI, then sends the rows of a CSV file to it
 * as new contacts and shows, deletes or purges contacts by id. Sign-in builds the one api instance
 * that every other handler uses, and only an OK sign-in enables the buttons that reach it. Results
 * and failures go to the read-only log box through Log, which is also handed to Purge as a
 * callback.
 */
using System;
using System.Net;
using System.Windows.Forms;
using ElteLor;
using Microsoft.VisualBasic.FileIO;
using Newtonsoft.Json.Linq;

namespace UCExport
{
  public partial class FormMain : Form
  {
    /// <summary>
    /// Null until the first sign-in with a valid address; replaced on every later such sign-in,
    /// even one that then fails.
    /// </summary>
    private CCServerClientAPI api = null;

    public FormMain()
    {
      InitializeComponent();
      // Lists every contactlistmode value; selecting index 0 keeps SelectedItem non-null, which
      // the cast in sign-in relies on.
      foreach (var mode in Enum.GetValues(typeof(contactlistmode)))
      {
        comboBoxMode.Items.Add(mode);
      }
      comboBoxMode.SelectedIndex = 0;
    }

    private void Log(string line)
    {
      textBoxLog.AppendText(line + Environment.NewLine);
    }

    private void buttonSignIn_Click(object sender, EventArgs e)
    {
      Uri host;
      // An address without a scheme, such as "no address", fails the absolute-URI check, so the
      // old api and the button states stay as they were.
      if (!Uri.TryCreate(textBoxHost.Text, UriKind.Absolute, out host))
      {
        Log("Not a valid host address: " + textBoxHost.Text);
        return;
      }
      api = new CCServerClientAPI(host);
      HttpStatusCode status = api.accessToken(textBoxUser.Text, textBoxPassword.Text, textBoxPartner.Text,
        (contactlistmode)comboBoxMode.SelectedItem);
      Log("Sign in: " + status);
      // Every later call carries the token that this sign-in fetched.
      buttonExport.Enabled = buttonShow.Enabled = buttonDelete.Enabled = buttonPurge.Enabled =
        status == HttpStatusCode.OK;
    }

    private void buttonExport_Click(object sender, EventArgs e)
    {
      if (openFileDialogCsv.ShowDialog(this) == DialogResult.OK)
      {
        ExportContacts(openFileDialogCsv.FileName);
      }
    }

    /// <summary>
    /// Sends each row of a CSV file, whose first row names the contact's fields, as a new contact.
    /// </summary>
    public void ExportContacts(string fileName)
    {
      int created = 0, existing = 0, failed = 0;
      // The parser keeps a quoted field such as "1 Main St, Springfield" as one value despite its
      // comma.
      using (var parser = new TextFieldParser(fileName))
      {
        parser.SetDelimiters(",");
        // The first row is read as the field names, and each later row becomes one JObject keyed
        // by them.
        string[] fields = parser.ReadFields();
        while (!parser.EndOfData)
        {
          string[] values = parser.ReadFields();
          var contact = new JObject();
          // A short row leaves its missing fields out, and values past the header's length are
          // dropped.
          for (int i = 0; i < fields.Length && i < values.Length; i++)
          {
            contact[fields[i]] = values[i];
          }
          string reason;
          // OK counts as created, a reason of exactly "Already Exists" as existing, and anything
          // else as failed; a row with no name logs an empty name before the colon.
          if (api.CreateContact(contact, false, out reason) == HttpStatusCode.OK)
          {
            created++;
          }
          else if (reason == "Already Exists")
          {
            existing++;
          }
          else
          {
            failed++;
            Log("Failed to export " + contact["name"] + ": " + reason);
          }
        }
      }
      Log(string.Format("Export: {0} created, {1} already existing, {2} failed.", created, existing, failed));
    }

    private void buttonShow_Click(object sender, EventArgs e)
    {
      string json;
      // The id control's range of 1 to int.MaxValue keeps this cast from overflowing.
      HttpStatusCode status = api.Contact((int)numericUpDownId.Value, out json);
      Log("Contact " + numericUpDownId.Value + ": " + status + " " + json);
    }

    private void buttonDelete_Click(object sender, EventArgs e)
    {
      Log("Delete " + numericUpDownId.Value + ": " + api.Delete((int)numericUpDownId.Value));
    }

    private void buttonPurge_Click(object sender, EventArgs e)
    {
      // Log goes in as a callback, so Purge's progress lines appear before its final status.
      Log("Purge: " + api.Purge(Log));
    }
  }
}
