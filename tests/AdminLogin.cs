using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

// A browser carrying the admin login cookie as admin/index.aspx writes it: yx_admin = the user name
// DES-encrypted as ProductCMS.Encrypt does (same key and IV, hex), yx_diction = the permission flags.
public static class AdminLogin
{
    public static Browser As(string user = "admin", string diction = "1|1|1|1|1|1|1|1|1")
    {
        using var des = DES.Create();
        var data = Encoding.UTF8.GetBytes(user);
        var enc = des.CreateEncryptor(Encoding.ASCII.GetBytes("YXShop08"), Encoding.ASCII.GetBytes("ChangHop")).TransformFinalBlock(data, 0, data.Length);
        var b = new Browser();
        b.Cookies.Add(new Uri(SiteFixture.Url), new Cookie("adminlogin", "yx_admin=" + string.Concat(enc.Select(x => x.ToString("X2"))) + "&yx_diction=" + diction));
        return b;
    }
}
