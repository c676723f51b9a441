using System;
using System.Net;
using System.Security.Cryptography;
using System.Text;

// The logins' cookies as the site writes them. The back-office login (admin/Index.aspx) writes
// adminlogin: yx_admin = ProductCMS.Encrypt(user) and yx_diction, the admin's permission flags; the
// member login writes CHP_UserLogin: CH_userid plain, CH_username = ProductCMS.Encrypt(name).
public static class AdminLogin
{
    // ProductCMS.Encrypt: DES, key "YXShop08", IV "YXMall08", upper-case hex.
    public static string Encrypt(string text)
    {
        using var des = DES.Create();
        var data = Encoding.UTF8.GetBytes(text);
        return Convert.ToHexString(des.CreateEncryptor(Encoding.ASCII.GetBytes("YXShop08"), Encoding.ASCII.GetBytes("YXMall08")).TransformFinalBlock(data, 0, data.Length));
    }

    public static Browser As(string user = "admin", string diction = "1|1|1|1|1|1|1|1|1")
    {
        var b = new Browser();
        b.Cookies.Add(new Uri(SiteFixture.Url), new Cookie("adminlogin", "yx_admin=" + Encrypt(user) + "&yx_diction=" + diction));
        return b;
    }

    public static Browser Member(Browser b, int id, string name)
    {
        b.Cookies.Add(new Uri(SiteFixture.Url), new Cookie("CHP_UserLogin", "CH_userid=" + id + "&CH_username=" + Encrypt(name)));
        return b;
    }
}
