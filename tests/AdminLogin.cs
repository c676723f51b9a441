using System;
using System.Net;
using System.Security.Cryptography;
using System.Text;

// The back-office login (admin/Index.aspx) writes the cookie adminlogin with yx_admin =
// ProductCMS.Encrypt(user name) (DES, upper-case hex) and yx_diction (the permission flags).
public static class AdminLogin
{
    public static Browser As(string user = "admin", string diction = "1|1|1|1|1|1|1|1|1")
    {
        using var des = DES.Create();
        var name = Encoding.UTF8.GetBytes(user);
        var hex = Convert.ToHexString(des.CreateEncryptor(Encoding.ASCII.GetBytes("YXShop08"), Encoding.ASCII.GetBytes("ChangHop")).TransformFinalBlock(name, 0, name.Length));
        var b = new Browser();
        b.Cookies.Add(new Uri(SiteFixture.Url), new Cookie("adminlogin", "yx_admin=" + hex + "&yx_diction=" + diction));
        return b;
    }
}
