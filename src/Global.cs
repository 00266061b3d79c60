using System;
using System.Configuration;
using System.Web;

/// <summary>
/// The application class of web/Global.asax: copies every appSettings entry of Web.config into
/// Application[] (MySqlConn, TimeZone, ManageLogoutUrl, MyShowPageRowNumber, ...), where the
/// pages read them.
/// </summary>
public class Global : HttpApplication
{
    protected void Application_Start(object sender, EventArgs e)
    {
        foreach (string key in ConfigurationManager.AppSettings.AllKeys)
        {
            Application[key] = ConfigurationManager.AppSettings[key];
        }
    }
}

namespace ASP
{
    /// <summary>The type three pages name for their ApplicationInstance property.</summary>
    public class global_asax : Global { }
}
