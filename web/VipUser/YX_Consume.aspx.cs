using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using CHP.ProductPages;

using DrabeTra;
using System.Web.SessionState;

public partial class VipUser_YX_Consume : System.Web.UI.Page,IRequiresSessionState
{
    DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    string sql = "";
    string str = "";
    string strtime = "";
    int showid = 0;
    int userid = 0;
    int classid = 0;
    int gaustart = 0;

    protected void Page_Load(object sender, EventArgs e)
    {
        userid= Convert.ToInt32(HttpContext.Current.Request.Cookies[ProductCMS.GetCookieName()]["CH_userid"]);
        if (!IsPostBack)
        {
            p1.Visible=true;
            p2.Visible=false;
            p3.Visible=false;
            p4.Visible=false;   
        }        
    }
    /// <summary>
    /// 获取系统标题
    /// </summary>
    /// <returns></returns>
    public string SetUrl()
    {
        DrabeTra.SolsaLio_DB sp = new DrabeTra.SolsaLio_DB();
        string url = sp.System_Title();
        return url;
    }
    /// <summary>
    /// 显示标题
    /// </summary>
    /// <returns></returns>
    public string Show()
    {
        if(showid==0)
        {
            str = "&nbsp;<font color=#FF4E00>1.申请加入</font>   &gt;&nbsp; 2.阅读协议"
                + "   &gt;&nbsp;  3.提交保证金   &gt;&nbsp;  4.官方审核  &gt;&nbsp;";
        }
        else if(showid==1)
        {
            str = "&nbsp;1.申请加入   &gt;&nbsp; <font color=#FF4E00>2.阅读协议</font>"
                + "   &gt;&nbsp;  3.提交保证金   &gt;&nbsp;  4.官方审核  &gt;&nbsp;";
        }
        else if(showid==2)
        {
            str = "&nbsp;1.申请加入   &gt;&nbsp; 2.阅读协议"
                + "   &gt;&nbsp;  <font color=#FF4E00>3.提交保证金</font>   &gt;&nbsp;  4.官方审核  &gt;&nbsp;";
        }
        else if(showid==3)
        {
            str = "&nbsp;1.申请加入   &gt;&nbsp; 2.阅读协议"
                + "   &gt;&nbsp;  3.提交保证金   &gt;&nbsp;  <font color=#FF4E00>4.官方审核</font>  &gt;&nbsp;";
        }
        return str;
    }

    protected void But_sq_Click(object sender, EventArgs e)
    {
        Exc_sql.Open();
        sql="select YX_ComsOpen from yx_webinfo";
        if(Exc_sql.YX_Execint(sql)==0)
        {
            showid=1;               
            p1.Visible=false;
            p2.Visible=true;
            p3.Visible=false;
            p4.Visible=false;   
        }
        else
        {
            DrabeTra_fc.Show_Msg("此功能尚未开启");
        }
        Exc_sql.Close();
    }
    protected void But_tj_Click(object sender, EventArgs e)
    {
        Exc_sql.Open();
        sql="select yx_shopclass,yx_guastart,yx_guatime from YX_Shop where yx_shopuserid="+userid+"";
        SqlDataReader dr = Exc_sql.Re_dr(sql);
        if(dr.Read())
        {
            classid=Convert.ToInt32(dr["yx_shopclass"].ToString());
            gaustart=Convert.ToInt32(dr["yx_guastart"].ToString());
            strtime=dr["yx_guatime"].ToString();
        }
        else
        {
            DrabeTra_fc.Show_Msg("尚未开通店铺");
            gaustart=-1;
        }
        dr.Close();
        //未加入且未提交
        if(gaustart==0)
        {
            showid=2;               
            p1.Visible=false;
            p2.Visible=false;
            p3.Visible=true;
            p4.Visible=false;
            sql="select yx_classname,yx_money from YX_ProductClass where yx_id="+classid+"";
            SqlDataReader dr2 = Exc_sql.Re_dr(sql);
            if(dr2.Read())
            {
                Label_type.Text="此类别<font color=bule>("+ dr2["yx_classname"].ToString() +")</font>保障金为：<font color=red>" + Convert.ToDouble(dr2["yx_money"].ToString()).ToString("0.00") + "</font>";
                Label_money.Text="审核通过后将在你的帐户扣除：<font color=red>" + Convert.ToDouble(dr2["yx_money"].ToString()).ToString("0.00") + "</font>";
            }
            dr2.Close();
        }
        //已成功加入
        else if(gaustart==1)
        {
             DrabeTra_fc.Show_Msg("已经开通");
        }
        else if(gaustart==3)
        {
            DateTime d = Convert.ToDateTime(strtime);
            if(d.AddDays(30)<=System.DateTime.Now) //大于期限重新加入
            {
                showid=2;               
                p1.Visible=false;
                p2.Visible=false;
                p3.Visible=true;
                p4.Visible=false;
                sql="select yx_classname,yx_money from YX_ProductClass where yx_id="+classid+"";
                SqlDataReader dr3 = Exc_sql.Re_dr(sql);
                if(dr3.Read())
                {
                    Label_type.Text="此类别<font color=bule>("+ dr3["yx_classname"].ToString() +")</font>保障金为：<font color=red>" + Convert.ToDouble(dr3["yx_money"].ToString()).ToString("0.00") + "</font>";
                    Label_money.Text="审核通过后将在你的帐户扣除：<font color=red>" + Convert.ToDouble(dr3["yx_money"].ToString()).ToString("0.00") + "</font>";
                }
                dr3.Close();
            }
            else    //小于时间就停止
            {
                DrabeTra_fc.Show_Msg("由于上次提交的终止，此服务将在一个月后对你开放");
            }
        }
        Exc_sql.Close();
    }   

    protected void But_send_Click(object sender, EventArgs e)
    {
        Exc_sql.Open();
        sql="update YX_Shop set yx_guastart=2 where yx_shopuserid="+ userid+"";
        Exc_sql.YX_ExecSql(sql);
        showid=3;               
        p1.Visible=false;
        p2.Visible=false;
        p3.Visible=false;
        p4.Visible=true;
        Exc_sql.Close();
    }
}
