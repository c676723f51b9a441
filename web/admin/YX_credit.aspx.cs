/*
 * Manages honour levels in table YX_credit, where each row holds a grade name (yx_grade), a point
 * value (yx_point) and an image path (yx_map). Without upnum, the page lists every row in DataG
 * and offers But_sc to add one. With a non-zero upnum, it hides the grid, loads that row into
 * TextBox2, TextBox1 and Image2 through bind, and offers But_xg to update it. Editing a grid row
 * redirects back here with upnum set. Deleting a row removes the row and its image file.
 * UploadFilePic saves uploaded images under images/grade/.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;


public partial class Admin_YX_credit : System.Web.UI.Page
{
    /// <summary>
    /// Grid page index last chosen. The paging handler also copies it into
    /// Session["currentIndexs"].
    /// </summary>
    public int currentIndex = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        int upnum;
        if (!IsPostBack)
        {
            // Convert.ToInt32 returns 0 for a missing upnum, so list mode is the default.
            if (Convert.ToInt32(Request["upnum"]) != 0)
            {
                this.DataG.Dispose();
                upnum = Convert.ToInt32(Request["upnum"]);
                But_sc.Visible = false;//上传不可用
                But_xg.Visible = true;//修改按钮可用
                Image2.Visible = true;//图片可用
                DataG.Visible = false;//列表不可用
                bind(upnum);
            }
            else
            {
                bind(0);
                But_xg.Visible = false;
                But_sc.Visible = true;
                Image2.Visible = false;
            }
        }
    }
    protected void But_xg_Click(object sender, EventArgs e)
    {
        string imgaeurl = "";
        int num=0;
        // Both the point (TextBox1) and the grade (TextBox2) must be non-blank after trimming.
        // Otherwise only an alert is written and nothing is saved.
        if (TextBox1.Text.Trim().ToString() == null || TextBox1.Text.Trim().ToString() == "" || TextBox2.Text.Trim().ToString() == "" || TextBox2.Text.Trim().ToString() == null)
        {
            Response.Write("<script language=javascript>alert('填写值');</script>");
        }
        else {
        try
        {
           // If the point is not an integer, Show_Msg is called and num keeps its value of 0.
           num = Convert.ToInt32(TextBox1.Text.Trim().ToString());

        }
        catch (Exception ex)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("荣誉值为整数");
        }
        int StrID = Convert.ToInt32(Request["upnum"].ToString());
        YX_sql Exsql = new YX_sql();
        Exsql.Open();
        string Exstr = "select * from YX_credit where yx_id='" + StrID + "'";
        // A non-zero result from YX_Execint lets the update go ahead. Zero skips it with no
        // message.
        int Int = Exsql.YX_Execint(Exstr);
        if (Int != 0)
        {
		try
		{
             // A new file replaces the picture. It is uploaded first, and then the old file named
             // by Image2 is deleted. bind gave Image2 a leading '../', and that prefix is removed
             // so the path maps under the site root.
             if(photo.FileName.Trim()!=null && photo.FileName.Trim()!="")
		        {
		        	UploadFilePic Upload=new UploadFilePic();
		        	Upload._dirUrl="\\images\\grade\\";
		        	Upload._weburl="images/grade/";
		        	Upload._PicType="jpeg|jpg|bmp|gif";
		        	Upload.FileLength=500;
		        	Upload.UploadPic(photo);
		        	imgaeurl =Upload._NewFileName;
		        	string oldpic = Server.MapPath("~/")+Image2.ImageUrl.ToString().Replace("../","");//文件名里面不要有反斜杠
		        	if (File.Exists(oldpic)) File.Delete(oldpic);
		        }
		        else
		        {
		        	// With no new file, the stored path is kept by taking Image2's URL without
		        	// '../'. For example, '../images/grade/a.gif' becomes 'images/grade/a.gif'.
		        	imgaeurl = Image2.ImageUrl.ToString().Replace("../","");
		        }
		    Exstr = "update YX_credit set yx_grade = @yx_grade, yx_point=@yx_point,yx_map=@yx_map where yx_id=@yx_id ";
	            SqlCommand Excom = new SqlCommand(Exstr, Exsql.con);
	            Excom.Parameters.AddWithValue("@yx_grade", TextBox2.Text.Trim().ToString());
	            Excom.Parameters.AddWithValue("@yx_point", num);
	            Excom.Parameters.AddWithValue("@yx_map", imgaeurl);
	            Excom.Parameters.AddWithValue("@yx_id", StrID);
	            Excom.ExecuteNonQuery();
	            Exsql.Close();
		
        } catch (Exception es)
        {
            // A failure in the upload or the update writes this alert and returns before the
            // success message and redirect.
            Response.Write("<script language=javascript>alert('操作失败');</script>");
	    return;
        }
           Response.Write("<script language=javascript>alert('操作成功');</script>");
            bind(StrID);
            But_xg.Text = "修  改";
            // The URL carries no upnum, so the page comes back in list mode.
            Response.Redirect("YX_credit.aspx");

        }
        }
    }

    /// <summary>
    /// Selects every row when num is 0, and otherwise the single row with that yx_id. The grid is
    /// bound only when rows come back. For a single row, the fields are filled from Rows[0], which
    /// throws if the id has no row.
    /// </summary>
    public void bind(int num)
    {
        string sqlstr;
        YX_sql Exsql = new YX_sql();

        if (num == 0)
        {
            sqlstr = "select * from YX_credit";
        }
        else
        {
            sqlstr = "select * from YX_credit where yx_id='" + num + "'";
        }
        SqlDataAdapter Exsda = new SqlDataAdapter(sqlstr, Exsql.con);
        DataSet Exds = new DataSet();
        Exsda.Fill(Exds);
        if (Exds.Tables[0].Rows.Count != 0)
        {
            DataG.DataSource = Exds;
            DataG.DataBind();
        }
        if (num != 0)
        {
            TextBox2.Text = Exds.Tables[0].Rows[0]["yx_grade"].ToString();
            TextBox1.Text = Exds.Tables[0].Rows[0]["yx_point"].ToString();
            Image2.Height = 15;
            // Stored paths are relative to the site root, and the '../' prefix makes them resolve
            // from this admin folder.
            Image2.ImageUrl = "../" + Exds.Tables[0].Rows[0]["yx_map"].ToString();
        }
    }
    protected void DataG_EditCommand(Object source, DataGridCommandEventArgs e) {
        // Cells[0] of a grid row holds the yx_id. The edit and delete handlers both read it from
        // there.
        int StrID = Convert.ToInt32(e.Item.Cells[0].Text.ToString());
        Response.Redirect("YX_credit.aspx?upnum=" + StrID);
    }
    /// <summary>
    /// Paging rebinds the full list at the new index.
    /// </summary>
    protected void DataG_PageIndexChanged(Object source, DataGridPageChangedEventArgs e) {
        DataG.CurrentPageIndex = e.NewPageIndex;
        currentIndex = DataG.CurrentPageIndex;
        Session["currentIndexs"] = currentIndex;
        bind(0);
    }
    protected void DataG_DeleteCommand(Object source, DataGridCommandEventArgs e) {
        // When the only row on the last page is deleted, the index steps back. For example, index
        // 3 goes to 2 and index 2 goes to 1, but index 1 goes to 0 because 1 - 1 is below 1.
        if (DataG.CurrentPageIndex == DataG.PageCount - 1 && DataG.Items.Count == 1)//如果删除到最后一页，并且删除的是页面的最后有一条记录
        {
            if (DataG.CurrentPageIndex - 1 >= 1)
            {
                DataG.CurrentPageIndex -= 1;
            }
            else
            {
                DataG.CurrentPageIndex = 0;
            }
        }
        YX_sql Expack = new YX_sql();
        try
        {
            string exstr = null;
            int StrID = Convert.ToInt32(e.Item.Cells[0].Text.ToString());
            // The image path is read before the row is deleted, because the delete removes the row
            // that holds it. The file is deleted only if it exists.
            string delpic = Server.MapPath("~/") + Expack.YX_GetObj("select yx_map from YX_credit where yx_id='" + StrID + "'").ToString();
            if (File.Exists(delpic)) File.Delete(delpic);
            exstr = "delete  from YX_credit where yx_id='" + StrID + "'";
            Expack.YX_ExecSql(exstr);
            Expack.Close();
            bind(0);
        }
        catch (Exception ex)
        {
            Response.Write("<script language=javascript>alert('操作失败');</script>");
        }
    }
    protected void DataG_ItemCommand(Object source, DataGridCommandEventArgs e) {
        try
        {
            // Commands are routed by name. "Delete" runs the delete handler, while the edit
            // command only stores the row id in Session["yx_id"].
            if (e.CommandName == "Delete") DataG_DeleteCommand(source, e);
            if (e.CommandName == "编辑")
            {
                Session["yx_id"] = e.Item.Cells[0].Text;
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message.ToString());
        }
    }
    protected void DataG_ItemCreated(object sender, DataGridItemEventArgs e)
    {
        switch (e.Item.ItemType)
        {
            case ListItemType.Item:
            case ListItemType.AlternatingItem:
            case ListItemType.EditItem:
                LinkButton lbdelete = (LinkButton)e.Item.FindControl("Delete");
                LinkButton lbedit = (LinkButton)e.Item.FindControl("编辑");
                break;
        }
    }
    protected void But_sc_Click(object sender, EventArgs e)
    {
        string imgaeurl ="";
        int num = 0;
        if (TextBox1.Text.Trim().ToString() == null || TextBox1.Text.Trim().ToString() == "" || TextBox2.Text.Trim().ToString() == "" || TextBox2.Text.Trim().ToString() == null)
        {
            Response.Write("<script language=javascript>alert('填写值');</script>");
        }
        else
        { 
        try
        {
            num = Convert.ToInt32(TextBox1.Text.Trim().ToString());

        }
        catch (Exception ex)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("荣誉值为整数");
        }
        // A new level is refused when any row already has the same grade name or the same point
        // value. ExecuteScalar returns the first matching yx_id, and a null result (no match)
        // converts to 0.
        string sqlstr = "select yx_id from YX_credit where yx_grade=@yx_grade or yx_point=@yx_point";
        YX_sql Exsql = new YX_sql();
        Exsql.Open();
        SqlCommand Excheck = new SqlCommand(sqlstr, Exsql.con);
        Excheck.Parameters.AddWithValue("@yx_grade", TextBox2.Text.Trim().ToString());
        Excheck.Parameters.AddWithValue("@yx_point", num);
        int int1 = Convert.ToInt32(Excheck.ExecuteScalar());
        if (int1 != 0)
        {
            Exsql.Close();
            Response.Write("<script language=javascript>alert('荣誉属性已经存在');</script>");
        }
        else
        {
            try
            {
                // The image is optional. Without a file, yx_map is stored as an empty string.
                if (photo.FileName.Trim() != null && photo.FileName.Trim() != "")
                {
                    UploadFilePic Upload=new UploadFilePic();
		        	Upload._dirUrl="\\images\\grade\\";
		        	Upload._weburl="images/grade/";
		        	Upload._PicType="jpeg|jpg|bmp|gif";
		        	Upload.FileLength=500;
		        	Upload.UploadPic(photo);
		        	imgaeurl = Upload._NewFileName;
                }
                sqlstr = "insert into YX_credit (yx_map,yx_grade,yx_point) values (@yx_map,@yx_grade,@yx_point)";
                SqlCommand Exinsert = new SqlCommand(sqlstr, Exsql.con);
                Exinsert.Parameters.AddWithValue("@yx_map", imgaeurl);
                Exinsert.Parameters.AddWithValue("@yx_grade", TextBox2.Text.Trim().ToString());
                Exinsert.Parameters.AddWithValue("@yx_point", TextBox1.Text.Trim().ToString());
                Exinsert.ExecuteNonQuery();
                Exsql.Close();
                Response.Write("<script language=javascript>alert('操作成功');</script>");
                bind(0);
            }
            catch (Exception ex)
            {
                Response.Write("<script language=javascript>alert('操作失败');</script>");
            }
        }
    }
    }
    /// <summary>
    /// Previews the chosen file by pointing Image2 at images/grade under the picked file name, and
    /// keeps that name in Session["mapth"].
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        Image2.ImageUrl = "../images/grade\\" + photo.FileName.ToString();
        Session["mapth"] = photo.FileName.ToString();
    }
    protected void But_Click(object sender, EventArgs e)
    {
        Image2.ImageUrl = photo.FileContent.ToString();
    }
}
