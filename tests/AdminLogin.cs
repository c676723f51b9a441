using System;
using System.Net;
using System.Security.Cryptography;
using System.Text;

// The back-office login (admin/Index.aspx) writes the cookie adminlogin: yx_admin = ProductCMS.Encrypt(user)
// (DES, key "YXShop08", IV "YXMall08", upper-case hex) and yx_diction, the admin's permission flags.
public static class AdminLogin
{
    public static Browser As(string user = "admin", string diction = "1|1|1|1|1|1|1|1|1")
    {
        using var des = DES.Create();
        var data = Encoding.UTF8.GetBytes(user);
        var enc = des.CreateEncryptor(Encoding.ASCII.GetBytes("YXShop08"), Encoding.ASCII.GetBytes("YXMall08")).TransformFinalBlock(data, 0, data.Length);
        var b = new Browser();
        b.Cookies.Add(new Uri(SiteFixture.Url), new Cookie("adminlogin", "yx_admin=" + Convert.ToHexString(enc) + "&yx_diction=" + diction));
        return b;
    }
}
