/*
 * Shows the current user's reviews in the DataG grid, filtered by the action, cerdit and data
 * request values. On the first request Page_Load calls chax. chax picks one of four joined queries
 * over yx_sell, YX_UserInfo and YX_Product, adds optional rating and date conditions, and binds
 * the result through Exc_sql.
 */
using System;

using Standny.WebControls;
using DrabeTra;

    public partial class VipUser_yx_cerdit : System.Web.UI.Page
    {

        YX_sql Exc_sql = new YX_sql();

        protected void Page_Load(object sender, EventArgs e)
        {
            // chax is not rerun on postbacks.
            if (!(IsPostBack))
            {


                chax();
               
            }


        }
       
        public void chax()
        {
            // Only action values "1" to "4" set flag. A missing or other value leaves flag at 0,
            // so Cmdtext stays empty and the grid is not bound.
            string action = ""; int flag = 0;
            action = Request["action"];
            if (action == "1")
            {
                flag = 1;
            }
            else if (action == "2")
            {
                flag = 2;
            }
            else if (action == "3")
            {
                flag = 3;
            }
            else if (action == "4")
            {
                flag = 4;
            }
            string Cmdtext = "";
            string sell = "";
            string selldate = "";
            string cerdits = "";
            if (Request["cerdit"] != null)
            {
                cerdits = Request["cerdit"].ToString();
            }


            string datas = "";
            if (Request["data"] != null)
            {
                datas = Request["data"].ToString();
            }


            // A cerdit of "7", or any missing or unlisted value, adds no rating condition. Each
            // fragment starts with "and" and no space because it is appended directly after the
            // closing quote of the user id.
            if (cerdits == "7")
            {
                sell = "";
            }
            else if (cerdits == "14")
            {
                sell = "and s.yx_pjtype='好评'";
            }
            else if (cerdits == "21")
            {
                sell = "and s.yx_pjtype='中评'";
            }
            else if (cerdits == "30")
            {
                sell = "and s.yx_pjtype='差评'";
            }


            // The data codes are not day counts: "14" gives yx_selldate>getdate()-30 and "21"
            // gives -180. Any other value adds no date condition.
            if (datas == "7")
            {

                selldate = "and yx_selldate>getdate()-7";
            }
            else if (datas == "14")
            {
                selldate = "and yx_selldate>getdate()-30";
            }
            else if (datas == "21")
            {
                selldate = "and yx_selldate>getdate()-180";
            }


            // Flags 1 and 3 match the user as yx_selluserid and name the other party through
            // s.yx_userid. Flags 2 and 4 match the user as yx_userid and name s.yx_selluserid.
            // Flags 1 and 2 use yx_selltype '1'; flags 3 and 4 use '2'.
            if (flag == 1)
            {
                Cmdtext = "select p.YX_ProductName as 商品,u.YX_User as 评价人,s.yx_sellcontent as 评价内容,s.yx_selldate as 评价日期,s.yx_pjtype as 评价 from yx_sell as s inner join YX_UserInfo as u on s.yx_userid=u.yx_userid inner join YX_Product as p on p.yx_id=s.yx_proid where s.yx_selltype='1' and s.yx_selluserid='" + top_vip1.user_id.ToString() + "'" + sell + selldate;
            }
            if (flag == 2)
            {
                Cmdtext = "select p.YX_ProductName as 商品,u.YX_User as 被评价人,s.yx_sellcontent as 评价内容,s.yx_selldate as 评价日期,s.yx_pjtype as 评价 from yx_sell as s inner join YX_UserInfo as u on s.yx_selluserid=u.yx_userid inner join YX_Product as p on p.yx_id=s.yx_proid where s.yx_selltype='1' and s.yx_userid='" + top_vip1.user_id.ToString() + "'" + sell + selldate;

            }
            

        

            if (flag == 3)
            {
                Cmdtext = "select p.YX_ProductName as 商品,u.YX_User as 评价人,s.yx_sellcontent as  评价内容,s.yx_selldate as 评价日期,s.yx_pjtype as 评价 from yx_sell as s inner join YX_UserInfo as u on s.yx_userid=u.yx_userid inner join YX_Product as p on p.yx_id=s.yx_proid where s.yx_selltype='2' and s.yx_selluserid='" + top_vip1.user_id.ToString() + "'" + sell + selldate;

            }
            if (flag == 4)
            {
                Cmdtext = "select p.YX_ProductName as 商品,u.YX_User as 被评价人,s.yx_sellcontent as 评价内容,s.yx_selldate as 评价日期,s.yx_pjtype as 评价 from yx_sell as s inner join YX_UserInfo as u on s.yx_selluserid=u.yx_userid inner join YX_Product as p on p.yx_id=s.yx_proid where s.yx_selltype='2' and s.yx_userid='" + top_vip1.user_id.ToString() + "'" + sell + selldate;

            }


           
           
            if (Cmdtext != "")
            {

                Exc_sql.Open();
                // Close follows DataBind, so Exc_sql stays open while the grid binds to what Re_dr
                // returned.
                DataG.Dispose();
                DataG.DataSource = Exc_sql.Re_dr(Cmdtext); ;
                DataG.DataBind();
                Exc_sql.Close();
            }
        }

        #region  SetUrl
        /// <summary>
        /// Builds a new SolsaLio_DB on each call and returns its System_Title value.
        /// </summary>
        public string SetUrl()
        {
            SolsaLio_DB db = new SolsaLio_DB();
            string url = db.System_Title();
            return url;
        }
        #endregion
    }
