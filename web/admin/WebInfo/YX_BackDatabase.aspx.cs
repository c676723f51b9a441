/*
 * Lets an admin back up the SQL Server database named by the YXPath app setting to a file under
 * App_Data, or restore it from one. Page_Load uses the YX_FS query value to choose which panel is
 * visible and fills in a default file name. Each button reads the database name, resolves the
 * typed file name through DataFilePath, and runs a BACKUP or RESTORE statement. If the name
 * resolves outside App_Data, the button returns without running anything.
 */
using System;
using System.Data;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_WebInfo_YX_BackDatabase : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string YX_FS = Request.QueryString["YX_FS"];
        if (!IsPostBack)
        {
            // With no YX_FS the backup panel shows, and "HF" shows the restore panel; any other
            // value leaves both panels as the markup sets them.
            if (YX_FS == null)
            {
                TextBox3.Text = "DrabeTra";
                Panel1.Visible = false;
                Panel2.Visible = true;
            }
            else
            {
                if (YX_FS == "HF")
                {
                    Panel1.Visible = true;
                    Panel2.Visible = false;
                    TextBox5.Text = "DrabeTra";
                }
            }
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        System.Configuration.AppSettingsReader reader = new System.Configuration.AppSettingsReader();
        string ConStr = reader.GetValue("YXPath", typeof(string)).ToString();
        // The database name is the text after the last '=' in the setting, so "Database=Shop"
        // gives "Shop".
        string[] ConStrAry = ConStr.Split(new char[] { '=' });
        string BackFile = DataFilePath(TextBox3.Text);
        if (BackFile == null)
        {
            return;
        }
        DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
        Exc_sql.Open();
        // Doubling single quotes keeps the path inside the T-SQL string literal, and WITH FORMAT
        // overwrites any backup sets already in that file.
        string strSQL = "backup database " + ConStrAry[ConStrAry.Length - 1] + " to disk='" + BackFile.Replace("'", "''") + "' WITH FORMAT";
        Exc_sql.Executesql(strSQL);
        Exc_sql.Close();
        DrabeTra.DrabeTra_fc.Show_Msg("恭喜！备份成功！", "YX_BackDatabase.aspx");
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        System.Configuration.AppSettingsReader reader = new System.Configuration.AppSettingsReader();
        string ConStr = reader.GetValue("YXPath", typeof(string)).ToString();
        string[] ConStrAry = ConStr.Split(new char[] { '=' });
        string BackFile = DataFilePath(TextBox5.Text);
        if (BackFile == null)
        {
            return;
        }
        DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
        Exc_sql.Open();
        // WITH RECOVERY brings the database back online, readable as soon as the restore
        // completes.
        string strSQL = " RESTORE DATABASE " + ConStrAry[ConStrAry.Length - 1] + " from disk='" + BackFile.Replace("'", "''") + "' WITH RECOVERY";
        Exc_sql.Executesql(strSQL);
        Exc_sql.Close();
        // The return URL keeps YX_FS=HF so the restore panel is shown again.
        DrabeTra.DrabeTra_fc.Show_Msg("恭喜！恢复成功！", "YX_BackDatabase.aspx?YX_FS=HF");
    }

    /// <summary>
    /// Resolves name against App_Data and returns the full path, or null when the result lands
    /// outside that folder; for example, "..\x.bak" normalizes to the parent folder and fails the
    /// prefix check.
    /// </summary>
    private string DataFilePath(string name)
    {
        string baseDir = Path.GetFullPath(Server.MapPath("../../App_Data/"));
        // Without the trailing separator, a sibling folder such as "App_DataX" would pass the
        // StartsWith check.
        if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            baseDir += Path.DirectorySeparatorChar;
        }
        string fullPath = Path.GetFullPath(Path.Combine(baseDir, name));
        if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }
        return fullPath;
    }
}
