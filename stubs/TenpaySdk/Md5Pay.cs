// Replaces the Tenpay SDK class Md5Pay (global namespace) that the pages in
// payonline/tenpay/ use: GetPayUrl builds the MD5-signed payment request to the gateway, and
// GetPayValueFromUrl reads and verifies the gateway's signed reply.
//
// Signature: upper-case hex MD5 of the UTF-8 text "name1=value1&name2=value2&...&key=<Key>",
// the fields in the fixed order below, every field present (an absent or unset one as
// "name="), values as they are (not URL-encoded).
//   Request (GetPayUrl):  cmdno, encode_type, seller, mch_vno, mch_name, mch_price,
//                         transport_fee, mch_desc, mch_returl, show_url
//   Reply (GetPayValueFromUrl): cmdno, retcode, status, seller, cft_tid, total_fee,
//                         transport_fee, mch_vno
// The request URL is <gateway>?<the request fields, URL-encoded>&sign=<signature>; the gateway's
// address is web.config appSettings "TenpayGateway". mch_returl (where the gateway notifies) and
// show_url (where it sends the buyer back) are paynotify.aspx and payshow.aspx in the folder of
// the page that builds the request.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Web;

/// <summary>A Tenpay escrow payment: the request's fields, and the fields of a verified reply.</summary>
public class Md5Pay
{
    private const string RequestCmdno = "12";
    private const string EncodeTypeUtf8 = "2";

    private static readonly string[] ReplyFields =
    {
        "cmdno", "retcode", "status", "seller", "cft_tid", "total_fee", "transport_fee", "mch_vno"
    };

    public Md5Pay()
    {
        Key = ConfigurationManager.AppSettings["TenpayKey"] ?? "";
        Seller = "";
        Mch_name = "";
        Mch_desc = "";
        Mch_vno = "";
        Status = "";
    }

    /// <summary>The seller's signing key (appSettings "TenpayKey" unless set).</summary>
    public string Key { get; set; }

    /// <summary>The seller's Tenpay account.</summary>
    public string Seller { get; set; }

    /// <summary>Goods name.</summary>
    public string Mch_name { get; set; }

    /// <summary>Goods price in fen (1/100 yuan).</summary>
    public int Mch_price { get; set; }

    /// <summary>Carriage in fen.</summary>
    public int Transport_fee { get; set; }

    /// <summary>Goods description.</summary>
    public string Mch_desc { get; set; }

    /// <summary>The site's order number; read back from a reply.</summary>
    public string Mch_vno { get; set; }

    /// <summary>Return code of a reply: 0 is success.</summary>
    public int Retcode { get; set; }

    /// <summary>Trade status of a reply (a number as text; 3 = paid).</summary>
    public string Status { get; set; }

    /// <summary>
    /// Builds the signed request URL into url and returns true; returns false with the reason in
    /// url when a required value is missing.
    /// </summary>
    public bool GetPayUrl(ref string url)
    {
        string gateway = ConfigurationManager.AppSettings["TenpayGateway"];
        if (string.IsNullOrEmpty(gateway))
        {
            url = "未设置财付通网关地址(TenpayGateway)";
            return false;
        }
        if (string.IsNullOrEmpty(Key) || string.IsNullOrEmpty(Seller))
        {
            url = "缺少卖家账号或密钥";
            return false;
        }
        if (string.IsNullOrEmpty(Mch_vno) || Mch_price <= 0)
        {
            url = "订单号或金额有误";
            return false;
        }

        Uri page = HttpContext.Current.Request.Url;
        string[,] fields =
        {
            { "cmdno", RequestCmdno },
            { "encode_type", EncodeTypeUtf8 },
            { "seller", Seller },
            { "mch_vno", Mch_vno },
            { "mch_name", Mch_name ?? "" },
            { "mch_price", Mch_price.ToString() },
            { "transport_fee", Transport_fee.ToString() },
            { "mch_desc", Mch_desc ?? "" },
            { "mch_returl", new Uri(page, "paynotify.aspx").AbsoluteUri },
            { "show_url", new Uri(page, "payshow.aspx").AbsoluteUri },
        };

        StringBuilder signed = new StringBuilder();
        StringBuilder query = new StringBuilder();
        for (int i = 0; i < fields.GetLength(0); i++)
        {
            signed.Append(fields[i, 0]).Append('=').Append(fields[i, 1]).Append('&');
            query.Append(fields[i, 0]).Append('=').Append(HttpUtility.UrlEncode(fields[i, 1], Encoding.UTF8)).Append('&');
        }
        signed.Append("key=").Append(Key);
        query.Append("sign=").Append(Sign(signed.ToString()));

        url = gateway + (gateway.IndexOf('?') >= 0 ? "&" : "?") + query;
        return true;
    }

    /// <summary>
    /// Reads a reply (the query string of the gateway's call) and verifies its sign with Key.
    /// True when the sign matches: Retcode, Status and Mch_vno are then set and msg holds the sign
    /// computed. False otherwise, with the reason in msg.
    /// </summary>
    public bool GetPayValueFromUrl(NameValueCollection query, ref string msg)
    {
        string sign = query["sign"];
        if (string.IsNullOrEmpty(sign))
        {
            msg = "缺少签名";
            return false;
        }

        StringBuilder signed = new StringBuilder();
        foreach (string name in ReplyFields)
        {
            signed.Append(name).Append('=').Append(query[name] ?? "").Append('&');
        }
        signed.Append("key=").Append(Key ?? "");
        string expected = Sign(signed.ToString());
        if (!string.Equals(expected, sign, StringComparison.OrdinalIgnoreCase))
        {
            msg = "签名验证失败";
            return false;
        }

        int retcode;
        if (!int.TryParse(query["retcode"], out retcode))
        {
            msg = "返回码有误";
            return false;
        }
        Retcode = retcode;
        Status = query["status"] ?? "";
        Mch_vno = query["mch_vno"] ?? "";
        msg = expected;
        return true;
    }

    /// <summary>Upper-case hex MD5 of the UTF-8 text.</summary>
    private static string Sign(string text)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
            StringBuilder sb = new StringBuilder(32);
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
