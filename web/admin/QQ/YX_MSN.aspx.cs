/*
 * Lists the rows of table YX_MSN in GridView1. A first request carrying an "id" value deletes that
 * row, and a click on Button1 adds a row from TextBox1 to TextBox3 while the table holds fewer
 * than four rows. Page_Load picks delete or listing by whether "id" is present, and Button1_Click
 * asks RetNum before inserting. bind, RetNum and del share Exsql, and the insert opens its own
 * YX_sql.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_QQ_YX_MSN : System.Web.UI.Page
{
    /// <summary>
    /// Shared by bind, RetNum and del; each of them opens it and then closes it in a finally block
    /// before returning.
    /// </summary>
    private DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip both branches, so a button click neither deletes nor rebinds here.
        if (IsPostBack == false)
        {
            string ID = Request["id"];
            if (ID != null)
            {
                // The delete runs only when RteNum accepts the raw id; Convert.ToInt16 then throws
                // OverflowException for any accepted value outside -32768 to 32767, such as 40000.
                if (DrabeTra.DrabeTra_fc.RteNum(ID) == true)
                {
                    //删除
                    if (del(Convert.ToInt16(ID)) > 0)
                    {
                        DrabeTra.DrabeTra_fc.Show_Msg("操作成功", "YX_MSN.aspx");
                    }
                    else
                    {
                        DrabeTra.DrabeTra_fc.Show_Msg("操作有误");
                    }
                }
                else
                {
                    // Same text as a failed delete, so a rejected id and a failed delete look
                    // alike to the user.
                    DrabeTra.DrabeTra_fc.Show_Msg("操作有误");
                }
            }
            else
            {
                //绑定
                bind();
            }
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // RetNum returns 1 only while the count is below 4: with 3 rows this insert adds the
        // fourth, and later clicks get the limit message.
        if (RetNum() > 0)
        {
            try
            {
                DrabeTra.YX_sql tSql = new DrabeTra.YX_sql();
                tSql.Open();
                string MSNID = TextBox1.Text;
                string MSNName = TextBox2.Text;
                string MSNExsmell = TextBox3.Text;
                string strSql =
                     "insert into YX_MSN " +
                           "(YX_MSNID,YX_Name,YX_Exc) " +
                     "values (@YX_MSNID,@YX_Name,@YX_Exc)";

                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSql, tSql.con);
                cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_MSNID", System.Data.SqlDbType.VarChar, 50));
                cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_Name", System.Data.SqlDbType.VarChar, 50));
                cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_Exc", System.Data.SqlDbType.VarChar, 50));
                cmd.Parameters[0].Value = MSNID;
                cmd.Parameters[1].Value = MSNName;
                cmd.Parameters[2].Value = MSNExsmell;
                cmd.ExecuteNonQuery();
                DrabeTra.DrabeTra_fc.Show_Msg("操作成功", "YX_MSN.aspx");
            }
            catch (Exception err)
            {
                // Any exception, from opening tSql to running the insert, lands here and writes
                // its raw message instead of a Show_Msg.
                Response.Write(err.Message);
            }
            finally
            {
                Exsql.Close();
            }
        }
        else
        {
            DrabeTra.DrabeTra_fc.Show_Msg("MSN的数目已经大于4个了");
        }


    }

    //绑定数据
    private void bind()
    {
        try
        {
            // A failed open only writes a message; the Fill below then fails as well and is
            // reported by the second catch.
            Exsql.Open();
        }
        catch (Exception err)
        {
            Response.Write("数据库连接失败！<br>" + err.Message);
        }
        string SqlStr = "SELECT * FROM YX_MSN";
        try
        {
            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(SqlStr, Exsql.con);
            System.Data.DataSet ds = new System.Data.DataSet();
            da.Fill(ds, "MSN");
            GridView1.DataSource = ds.Tables["MSN"].DefaultView;
            GridView1.DataBind();
        }
        catch (Exception err)
        {
            Response.Write("数据绑定在贸易通时出错！<br>" + err.Message);
        }
        finally
        {
            Exsql.Close();
        }
    }
    //返回添加数目是否符合要求
    private int RetNum()
    {
        // Open sits outside the try, so a failed open propagates to Button1_Click instead of
        // returning -1.
        Exsql.Open();
        try
        {
            string strSql = "select count(*) from YX_MSN";
            if (Convert.ToInt16(DrabeTra.SolsaLio_DB.Retint(strSql)) < 4)//小于4就添加
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }
        catch (Exception err)
        {
            // An error in the count query also gives -1, so Button1_Click shows the limit message
            // for it.
            return -1;
        }
        finally
        {
            Exsql.Close();
        }
    }
    //删除数据
    private int del(Int32 id)
    {
        Exsql.Open();
        DrabeTra.SolsaLio_DB tDelDem = new DrabeTra.SolsaLio_DB();
        try
        {
            // Returns 1 whenever YX_Del comes back without throwing.
            tDelDem.YX_Del("YX_MSN", id);
            return 1;
        }
        catch (Exception err)
        {
            return -1;
        }
        finally
        {
            Exsql.Close();
        }
    }
}
