/*
 * Renders one page of product listings as an HTML string. Request fields become filter values, and
 * those become WHERE fragments appended to both a row query and a matching COUNT query; the rows
 * are then paged through a SqlDataAdapter. With no shopdj field the queries read YX_Product joined
 * to yx_userinfo; with one they also join yx_shop and yx_store and sort by the store's yx_ordinal
 * first. Rows are drawn either as list lines or as grid cells, four per row, inside one compare
 * form, and the count feeds Pager only when at least one row was drawn.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web;

namespace DrabeTra
{
	public partial class DrabeTra_CMS:SolsaLio.InterfaseHtml.IHtmlTag
	{
		/// <summary>
		/// row is the page size, and Tnum is passed to newstr with each product name. start picks a
		/// flag filter (1, 2 or 3, otherwise none). Par names the request field holding the class
		/// id and is passed on to Pager. Tstyle and Cstyle are written as class attributes on title
		/// and detail elements.
		/// </summary>
		public string Hope_PagePro_List(int row,int Tnum,int start,string Par,int Cnum,string Tstyle,string Cstyle)
		{
			string url;
			// A value of 1 from the first YX_Product row makes every product link use the
			// shops/ShowProduct_{id}.html form; any other value uses ShowProduct.aspx with a
			// YX_MID query.
			int openstart=Exsql.YX_Execint("select top 1 yx_openstart from YX_Product");
			string listPath="";
			// Zero means no filter for every sale and degree value except Degree3, whose neutral
			// value is -1, which lets Degree3=0 add a yx_yb=0 filter.
			int SaleType1=0, SaleType2=0,SaleType3=0, Degree1=0, Degree2=0,Degree3=-1;
            double BeginPrice=0.0,EndPrice=0.0;
			string keyword="";
			int PayType=0;
			int yx_protxid=0;
			int pinpaiid=0;
			int distype=0;
			int OrderStyle=0;
			string shopdj;
			string yx_prosxid="";
			// Holds the prosx tokens in order; the token at index k is bound to the parameter
			// @prosxk in both the row query and the count query.
			System.Collections.Generic.List<string> prosxValues = new System.Collections.Generic.List<string>();
			System.Text.StringBuilder V_n= new System.Text.StringBuilder();
			string sqlprocount="",sqlcount="";
			// i counts drawn rows starting from 1, and j chooses the layout (1 list, otherwise
			// grid). n is the zero-based first row to fetch and linenum the number of rows per
			// page.
			int i=0,j=1,n=0,linenum=row,PageNum;
			DrabeTra_CMS chp = new DrabeTra_CMS();
			// A missing or empty class field leaves yx_protxid at 0, which later selects the
			// expiry-only filter instead of the class IN list.
			if (HttpContext.Current.Request[Par]==null||HttpContext.Current.Request[Par]=="")
			{
				yx_protxid=0;
			}
			else
			{

				yx_protxid=System.Convert.ToInt32(HttpContext.Current.Request[Par].ToString());
				// listPath is the text returned by YX_ParentPath followed by the requested id,
				// comma-joined. It is placed directly inside an IN (...) list, so it has to be a
				// comma-separated list of numbers for the query to parse.
				listPath=YX_ParentPath(yx_protxid)+","+yx_protxid;
			}
			if (HttpContext.Current.Request["pinpaiid"]!=null&&HttpContext.Current.Request["pinpaiid"]!="")
			{
				pinpaiid=System.Convert.ToInt32(DrabeTra_fc.newstr( HttpContext.Current.Request["pinpaiid"]));
			}
			if (HttpContext.Current.Request["distype"]!=null && HttpContext.Current.Request["distype"]!="" )
			{
				distype=System.Convert.ToInt32(DrabeTra_fc.newstr( HttpContext.Current.Request["distype"]));
			}


			if (HttpContext.Current.Request["SaleType1"]!=null&&HttpContext.Current.Request["SaleType1"]!="" )
			{
				SaleType1 =System.Convert.ToInt32(DrabeTra_fc.newstr( HttpContext.Current.Request["SaleType1"]));
			}
			if (HttpContext.Current.Request["SaleType2"]!=null&&HttpContext.Current.Request["SaleType2"]!="" )
			{
				SaleType2 =System.Convert.ToInt32(DrabeTra_fc.newstr( HttpContext.Current.Request["SaleType2"]));
			}
			if (HttpContext.Current.Request["SaleType3"]!=null&&HttpContext.Current.Request["SaleType3"]!="" )
			{
				SaleType3 =System.Convert.ToInt32(DrabeTra_fc.newstr( HttpContext.Current.Request["SaleType3"]));
			}
			if (HttpContext.Current.Request["Degree1"]!=null&&HttpContext.Current.Request["Degree1"]!="" )
			{
				Degree1 =System.Convert.ToInt32(DrabeTra_fc.newstr( HttpContext.Current.Request["Degree1"]));
			}
			if (HttpContext.Current.Request["Degree2"]!=null&&HttpContext.Current.Request["Degree2"]!="" )
			{
				Degree2 =System.Convert.ToInt32(DrabeTra_fc.newstr( HttpContext.Current.Request["Degree2"]));
			}
			if (HttpContext.Current.Request["Degree3"]!=null&&HttpContext.Current.Request["Degree3"]!="" )
			{
				Degree3 =System.Convert.ToInt32(DrabeTra_fc.newstr( HttpContext.Current.Request["Degree3"]));
			}
			if (HttpContext.Current.Request["BeginPrice"]!=null&&HttpContext.Current.Request["BeginPrice"]!="" )
			{
				BeginPrice =System.Convert.ToDouble(DrabeTra_fc.newstr( HttpContext.Current.Request["BeginPrice"]));
			}
			if (HttpContext.Current.Request["EndPrice"]!=null&& HttpContext.Current.Request["EndPrice"]!="" )
			{
				EndPrice =System.Convert.ToDouble(DrabeTra_fc.newstr( HttpContext.Current.Request["EndPrice"]));
			}
			if (HttpContext.Current.Request["PayType"]!=null&& HttpContext.Current.Request["PayType"]!="" )
			{
				PayType =System.Convert.ToInt32(DrabeTra_fc.newstr( HttpContext.Current.Request["PayType"]));
			}
			if (HttpContext.Current.Request["keyword"]!=null&& HttpContext.Current.Request["keyword"]!="" )
			{
				// Single quotes are doubled because the keyword is later spliced into LIKE
				// literals as text. Trimming means that when the keyword is non-empty, its first
				// space-separated token is never empty.
				keyword = System.Convert.ToString(HttpContext.Current.Request["keyword"]).Trim().Replace("'","''");
			}
			if (HttpContext.Current.Request["prosx"]!=null&& HttpContext.Current.Request["prosx"]!="" )
			{
				yx_prosxid= System.Convert.ToString(DrabeTra_fc.newstr( HttpContext.Current.Request["prosx"]));
			}
			// Only null counts as absent here: an empty shopdj value still takes the shop-joined
			// branch.
			shopdj=HttpContext.Current.Request["shopdj"];
			if (shopdj==null)
						{
							//----------------------------------------------通用查询属性 前台供应信息与求购兼用
							if (yx_prosxid!="")
							{
								bool m=false;
									// Example: prosx "3,,5" splits into "3", "", "5". The empty
									// token is skipped, so two clauses bind @prosx0="3" and
									// @prosx1="5".
									string[] tmpprosx=yx_prosxid.Split(new char[]{','});
									yx_prosxid="";
									for(int w=0;w<tmpprosx.Length;w++)

									{
										if (tmpprosx[w]!="")
										{

											// Wrapping both the column and the token in commas
											// makes the LIKE match whole list items, so token 3
											// matches a stored "3,5" (compared as ",3,5,") but not
											// "13,5".
											yx_prosxid=yx_prosxid+" and ','+YX_PROSXID+',' like '%,'+@prosx"+prosxValues.Count+"+',%' ";
											prosxValues.Add(tmpprosx[w]);
											m=true;
										}
									}
									// m stays false when every token was empty, which leaves no
									// clause and no parameter.
									if (!m)
									{
										yx_prosxid="";
									}
									if (yx_prosxid!="")
									{
										// Drops the final character of the accumulated text, which
										// is the trailing space of the last clause.
										yx_prosxid=yx_prosxid.Substring(0,yx_prosxid.Length-1);
										
									}
							}


							if (HttpContext.Current.Request.QueryString["startnum"] != null)
							{
								// startnum is the row offset handed to Fill; without it the page
								// starts at row 0.
								n= Convert.ToInt32(DrabeTra_fc.newstr(HttpContext.Current.Request.QueryString["startnum"].ToString()));
							}
							Exsql.Open();
							sqlprocount="";
							// The flag filter is appended to both fragments so the count stays in
							// step with the rows; any start outside 1 to 3 adds nothing.
							switch (start)
							{
								case 0:
								break;
								case 1:
								{
									sqlprocount+=" and YX_Tj=1";
									sqlcount+=" and YX_Tj=1";
									break;
								}
								case 2:
								{
									sqlprocount+=" and YX_TPrice=1";
									sqlcount+=" and YX_TPrice=1";
									break;
								}
								case 3:
								{
									sqlprocount+=" and YX_Sm=1";
									sqlcount+=" and YX_Sm=1";
									break;
								}
							}

							if(yx_protxid==0)
							{
								// In SQL Server, adding a number to a datetime adds days, so only
								// items whose yx_addtime plus yx_proyxq days is still in the
								// future are listed.
								sqlprocount+= "  and yx_addtime + yx_proyxq > getdate()";
								sqlcount+= " and yx_addtime + yx_proyxq > getdate()";
							}
							else
							{
								sqlprocount+=" and YX_Class in ("+listPath+") and yx_addtime+yx_proyxq>getdate()";
								sqlcount+=" and YX_Class in ("+listPath+") and yx_addtime+yx_proyxq>getdate()";
							}

							// OrderStyle is read before the distype checks, so distype 3 can
							// overwrite it with 8.
							if ( HttpContext.Current.Request["OrderStyle"]!=null && HttpContext.Current.Request["OrderStyle"]!="")
							{
								OrderStyle=System.Convert.ToInt32(DrabeTra_fc.newstr( HttpContext.Current.Request["OrderStyle"]));
							}
							// The select prefix is placed in front of the fragments gathered so
							// far, and later filters are appended after it. Only the row query
							// receives an ORDER BY; the count query gets none.
							sqlprocount=@"select YX_ProCon,YX_User,YX_ID,YX_Spic,YX_ProPrice,YX_Class,YX_ProductName,YX_ProDZ,YX_ProDw,yx_product.YX_userid,yx_progmfs,YX_yhdyf,yx_py,yx_kd,yx_EMS,yx_product.YX_sf,yx_product.YX_cs,YX_Proyxq,yx_addtime, YX_credit,YX_Product.yx_comity,yx_userqq from YX_Product inner join yx_userinfo on yx_product.yx_userid=yx_userinfo.yx_userid where YX_Veri=1 and YX_zt=0 "+sqlprocount;
							sqlcount= "select Count(*) from YX_Product inner join yx_userinfo on yx_product.yx_userid=yx_userinfo.yx_userid where  YX_Veri=1 and  YX_zt=0  "+sqlcount;
							// distype 6 only sets Degree2 to 2, which takes effect because the
							// Degree checks come later. distype 3 only changes the sort.
							if (distype==2)
							{
								sqlprocount+=" and yx_product.yx_sptj=1";
								sqlcount+=" and yx_product.yx_sptj=1";
							}
							else if (distype==3)
							{
								OrderStyle=8;
								
							}
							else if (distype==4)
							{
								sqlprocount+=" and yx_userRank=1";
								sqlcount+=" and yx_userRank=1";
							}
							else if (distype==5)
							{
								sqlprocount+=" and yx_userRank=2";
								sqlcount+=" and yx_userRank=2";
							}
							else if (distype==6)
							{
								Degree2=2;
							}
							// The value "0" is treated like an absent area, so no yx_sf filter is
							// added.
							if (HttpContext.Current.Request["yx_areaname"]!=null &&HttpContext.Current.Request["yx_areaname"]!=""&&HttpContext.Current.Request["yx_areaname"]!="0")
							{
								sqlprocount="" +sqlprocount+ @" and YX_Product.yx_sf="+System.Convert.ToInt32(DrabeTra_fc.newstr(HttpContext.Current.Request["yx_areaname"]))+"";
								sqlcount="" +sqlcount+ @"  and YX_Product.yx_sf="+System.Convert.ToInt32(DrabeTra_fc.newstr(HttpContext.Current.Request["yx_areaname"]))+"";
							}
							if (pinpaiid!=0)
							{
								sqlprocount+=" and yx_pinpai="+pinpaiid;
								sqlcount+=" and yx_pinpai="+pinpaiid;
							}

							// Setting both SaleType1=1 and SaleType2=2 makes both tests false, so
							// no yx_progmfs filter is added, the same as setting neither. Degree1
							// and Degree2 behave the same way on yx_yb.
							if (SaleType1==1&&SaleType2!=2)
							{
								sqlprocount+=" and yx_progmfs=0";
								sqlcount+=" and yx_progmfs=0";
							}
							if (SaleType2==2&&SaleType1!=1)
							{
								sqlprocount+=" and yx_progmfs=1";
								sqlcount+=" and yx_progmfs=1";
							}
							if (SaleType3==3)
							{
								sqlprocount+=" and yx_comity='团购'";
								sqlcount+=" and yx_comity='团购'";
							}
							if (Degree1==1&&Degree2!=2)
							{
								sqlprocount+=" and yx_yb=1";
								sqlcount+=" and yx_yb=1";
							}
							if (Degree2==2&&Degree1!=1)
							{
								sqlprocount+=" and yx_yb=2";
								sqlcount+=" and yx_yb=2";
							}
							// Degree3 adds its own yx_yb equality on top of any added by Degree1
							// or Degree2.
							if (Degree3!=-1)
							{
								sqlprocount+=" and yx_yb="+Degree3+"";
								sqlcount+=" and yx_yb="+Degree3+"";
							}
							// A bound of 0 is treated as unset, on both the lower and the upper
							// price bound.
							if (BeginPrice!=0)
							{
								sqlprocount=sqlprocount+" and yx_proprice>="+BeginPrice+"";
								sqlcount=sqlcount+" and yx_proprice>="+BeginPrice+"";
							}
							if (EndPrice!=0)
							{
								sqlprocount=sqlprocount+" and yx_proprice<="+EndPrice+"";
								sqlcount=sqlcount+" and yx_proprice<="+EndPrice+"";
							}
							if(keyword!="")
							{
								// Example: keyword "red  shirt" splits into "red", "", "shirt" and
								// yields " and (yx_productname like '%red%' or yx_productname like
								// '%shirt%')". Empty tokens after the first are skipped, and the
								// closing parenthesis ends the OR group.
								string[] kw = keyword.Split(new char[]{' '});
								for(int w=0;w<kw.Length;w++)
								{
									if(w==0)
									{
										sqlprocount=sqlprocount+" and (yx_productname like '%"+kw[w]+"%'";
										sqlcount=sqlcount+" and (yx_productname like '%"+kw[w]+"%'";
									}
									else
										if(kw[w] !="")
									{
										sqlprocount=sqlprocount+" or yx_productname like '%"+kw[w]+"%'";
										sqlcount=sqlcount+" or yx_productname like '%"+kw[w]+"%'";
									}
								}
								sqlprocount+=")";
								sqlcount+=")";
							}


							if (PayType!=0)
							{
								sqlprocount=sqlprocount+" and YX_jyfs="+PayType+"";
								sqlcount=sqlcount+" and YX_jyfs="+PayType+"";
							}
							// The attribute clauses, built before the select prefix existed, are
							// appended here after all the other filters.
							if (yx_prosxid!="")
							{
								sqlprocount+=yx_prosxid;
								sqlcount+=yx_prosxid;
								
							}
							// Orders 0 and 5, and any unlisted value, sort newest first. 6 and 7
							// sort by price ascending and descending, 8 by YX_ViewNum and 4 by
							// YX_kcNum, each with yx_id descending as the tie-break.
							switch (OrderStyle)
							{
								case 0 :
								{

									sqlprocount+=" order by yx_addtime desc,yx_id desc";
									break;
								}
								case 6 :
								{

									sqlprocount+=" order by YX_ProPrice,yx_id desc";
									break;

								}
								case 7 :
								{

									sqlprocount+=" order by YX_ProPrice desc,yx_id desc";
									break;

								}
								case 8 :
								{

									sqlprocount+=" order by YX_ViewNum desc,yx_id desc";
									break;

								}
								case 4 :
								{

									sqlprocount+=" order by YX_kcNum,yx_id desc";
									break;

								}
								case 5 :
								{

									sqlprocount+=" order by yx_addtime desc,yx_id desc";
									break;

								}

								default:
								{
									sqlprocount+=" order by yx_addtime desc,yx_id desc";
									break;
								}


							}
						}
						else
							{


							//----------------------------------------------通用查询属性 前台供应信息与求购兼用
							if (yx_prosxid!="")
							{
								bool m=false;
								string[] tmpprosx=yx_prosxid.Split(new char[]{','});
								yx_prosxid="";
								for(int w=0;w<tmpprosx.Length;w++)

								{
									if (tmpprosx[w]!="")
									{

										// Same attribute clause as the other branch, but qualified
										// with the p alias used by this branch's query.
										yx_prosxid=yx_prosxid+" and ','+p.YX_PROSXID+',' like '%,'+@prosx"+prosxValues.Count+"+',%' ";
										prosxValues.Add(tmpprosx[w]);
										m=true;
									}
								}
								if (!m)
								{
									yx_prosxid="";
								}
								if (yx_prosxid!="")
								{
									yx_prosxid=yx_prosxid.Substring(0,yx_prosxid.Length-1);

								}
							}
							if (HttpContext.Current.Request.QueryString["startnum"] != null)
							{
								// Here startnum is converted directly, without passing through
								// newstr.
								n= Convert.ToInt32(HttpContext.Current.Request.QueryString["startnum"].ToString());
							}
							Exsql.Open();
							sqlprocount="";
							switch (start)
							{
								case 0:
								break;
								case 1:
								{
									sqlprocount+=" and p.YX_Tj=1";
									sqlcount+=" and p.YX_Tj=1";
									break;
								}
								case 2:
								{
									sqlprocount+=" and p.YX_TPrice=1";
									sqlcount+=" and p.YX_TPrice=1";
									break;
								}
								case 3:
								{
									sqlprocount+=" and p.YX_Sm=1";
									sqlcount+=" and p.YX_Sm=1";
									break;
								}
							}

							if(yx_protxid==0)
							{
								sqlprocount+= "  and p.yx_addtime + p.yx_proyxq > getdate()";
								sqlcount+= " and p.yx_addtime + p.yx_proyxq > getdate()";
							}
							else
							{
								sqlprocount+=" and p.YX_Class in ("+listPath+") and p.yx_addtime+p.yx_proyxq>getdate()";
								sqlcount+=" and p.YX_Class in ("+listPath+") and p.yx_addtime+p.yx_proyxq>getdate()";
							}

							if ( HttpContext.Current.Request["OrderStyle"]!=null && HttpContext.Current.Request["OrderStyle"]!="")
							{
								OrderStyle=System.Convert.ToInt32(DrabeTra_fc.newstr( HttpContext.Current.Request["OrderStyle"]));
							}
							// The inner joins to yx_shop on the seller id and to yx_store on the
							// shop's yx_shopdj mean products without a matching shop and store row
							// drop out of both the rows and the count.
							sqlprocount=@"select p.YX_ProCon,u.YX_User,p.YX_ID,p.YX_Spic,p.YX_ProPrice,p.YX_Class,p.YX_ProductName,p.YX_ProDZ,p.YX_ProDw,p.yx_sf,p.yx_cs,p.YX_userid,p.yx_progmfs,p.YX_yhdyf,p.yx_py,p.yx_kd,p.yx_EMS,p.YX_Proyxq,p.yx_addtime, u.YX_credit,p.yx_comity,u.yx_userqq from YX_Product as p inner join yx_userinfo as u on p.yx_userid=u.yx_userid inner join yx_shop as s on p.yx_userid=s.yx_shopuserid inner join yx_store as st on s.yx_shopdj=st.yx_id where p.YX_Veri=1 and p.YX_zt=0 "+sqlprocount;
							sqlcount="select Count(*) from YX_Product as p inner join yx_userinfo as u on p.yx_userid=u.yx_userid inner join yx_shop as s on p.yx_userid=s.yx_shopuserid inner join yx_store as st on s.yx_shopdj=st.yx_id where  p.YX_Veri=1 and  p.YX_zt=0  "+sqlcount;
							if (distype==2)
							{
								sqlprocount+=" and p.yx_sptj=1";
								sqlcount+=" and p.yx_sptj=1";
							}
							else if (distype==3)
							{
								OrderStyle=8;
								
							}
							else if (distype==4)
							{
								sqlprocount+=" and u.yx_userRank=1";
								sqlcount+=" and u.yx_userRank=1";
							}
							else if (distype==5)
							{
								sqlprocount+=" and u.yx_userRank=2";
								sqlcount+=" and u.yx_userRank=2";
							}
							else if (distype==6)
							{
								Degree2=2;
							}

							if (HttpContext.Current.Request["yx_areaname"]!=null &&HttpContext.Current.Request["yx_areaname"]!=""&&HttpContext.Current.Request["yx_areaname"]!="0")
							{
								// The area value is converted directly here, rather than through
								// newstr.
								sqlprocount="" +sqlprocount+ @" and p.yx_sf="+System.Convert.ToInt32(HttpContext.Current.Request["yx_areaname"])+"";
								sqlcount="" +sqlcount+ @"  and p.yx_sf="+System.Convert.ToInt32(HttpContext.Current.Request["yx_areaname"])+"";
							}
							if (pinpaiid!=0)
							{
								sqlprocount+=" and p.yx_pinpai="+pinpaiid;
								sqlcount+=" and p.yx_pinpai="+pinpaiid;
							}
							if (SaleType1==1&&SaleType2!=2)
							{
								sqlprocount+=" and p.yx_progmfs=0";
								sqlcount+=" and p.yx_progmfs=0";
							}
							if (SaleType2==2&&SaleType1!=1)
							{
								sqlprocount+=" and p.yx_progmfs=1";
								sqlcount+=" and p.yx_progmfs=1";
							}
							if (SaleType3==3)
							{
								sqlprocount+=" and p.yx_comity='团购'";
								sqlcount+=" and p.yx_comity='团购'";
							}
							if (Degree1==1&&Degree2!=2)
							{
								sqlprocount+=" and p.yx_yb=1";
								sqlcount+=" and p.yx_yb=1";
							}
							if (Degree2==2&&Degree1!=1)
							{
								sqlprocount+=" and p.yx_yb=2";
								sqlcount+=" and p.yx_yb=2";
							}
							if (Degree3!=-1)
							{
								sqlprocount+=" and p.yx_yb="+Degree3+"";
								sqlcount+=" and p.yx_yb="+Degree3+"";
							}
							if (BeginPrice!=0)
							{
								sqlprocount=sqlprocount+" and p.yx_proprice>="+BeginPrice+"";
								sqlcount=sqlcount+" and p.yx_proprice>="+BeginPrice+"";
							}
							if (EndPrice!=0)
							{
								sqlprocount=sqlprocount+" and p.yx_proprice<="+EndPrice+"";
								sqlcount=sqlcount+" and p.yx_proprice<="+EndPrice+"";
							}
							if(keyword!="")
							{
								string[] kw = keyword.Split(new char[]{' '});
								for(int w=0;w<kw.Length;w++)
								{
									if(w==0)
									{
										// The keyword conditions in this branch use the
										// unqualified yx_productname column, unlike the other
										// filters.
										sqlprocount=sqlprocount+" and (yx_productname like '%"+kw[w]+"%'";
										sqlcount=sqlcount+" and (yx_productname like '%"+kw[w]+"%'";
									}
									else
										if(kw[w] !="")
									{
										sqlprocount=sqlprocount+" or yx_productname like '%"+kw[w]+"%'";
										sqlcount=sqlcount+" or yx_productname like '%"+kw[w]+"%'";
									}
								}
								sqlprocount+=")";
								sqlcount+=")";
							}
							if (PayType!=0)
							{
								sqlprocount=sqlprocount+" and p.YX_jyfs="+PayType+"";
								sqlcount=sqlcount+" and p.YX_jyfs="+PayType+"";
							}
							if (yx_prosxid!="")
							{
								sqlprocount+=yx_prosxid;
								sqlcount+=yx_prosxid;
								
							}
							switch (OrderStyle)
							{
								case 0 :
								{

									// Every sort in this branch puts st.yx_ordinal ascending
									// first, so the chosen order only applies within each store
									// ordinal. Case 4 here sorts YX_kcNum descending, while the
									// other branch sorts it ascending.
									sqlprocount+=" order by st.yx_ordinal asc,p.yx_addtime desc,p.yx_id desc";
									break;
								}
								case 6 :
								{

									sqlprocount+=" order by st.yx_ordinal asc,p.YX_ProPrice asc,p.yx_id desc";
									break;

								}
								case 7 :
								{

									sqlprocount+=" order by st.yx_ordinal asc,p.YX_ProPrice desc,p.yx_id desc";
									break;

								}
								case 8 :
								{

									sqlprocount+=" order by st.yx_ordinal asc,p.YX_ViewNum desc,p.yx_id desc";
									break;

								}
								case 4 :
								{

									sqlprocount+=" order by st.yx_ordinal asc,p.YX_kcNum desc,p.yx_id desc";
									break;

								}
								case 5 :
								{

									sqlprocount+=" order by st.yx_ordinal asc,p.yx_addtime desc,p.yx_id desc";
									break;

								}

								default:
								{
									sqlprocount+=" order by st.yx_ordinal asc,p.yx_addtime desc,p.yx_id desc";
									break;
								}


							}







							}
			
					
			
			
			
			
			// i restarts at 1 so that i==1 after drawing means the page had no rows.
			i=1;
			if (HttpContext.Current.Request["plfs"]!=null && HttpContext.Current.Request["plfs"]!="")
			{
				// plfs selects the layout: absent or 1 gives the list, and any other number gives
				// the grid.
				j=System.Convert.ToInt32(DrabeTra_fc.newstr( HttpContext.Current.Request["plfs"]));
			}
			DataSet ds = new DataSet();
			SqlDataAdapter cds = new SqlDataAdapter(sqlprocount,Exsql.con);
			// Parameters are bound only when attribute clauses exist, which is exactly when
			// prosxValues is non-empty.
			if (yx_prosxid!="")
			{
				for(int w=0;w<prosxValues.Count;w++)
				{
					cds.SelectCommand.Parameters.AddWithValue("@prosx"+w,prosxValues[w]);
				}
			}
			// Fill skips the first n result rows and keeps at most linenum rows, placing them in a
			// table named "table" that both layouts read.
			cds.Fill(ds,n,linenum,"table");
			if (j==1)
			{
				//这是列表
				V_n.Append("<form action='product_comp.aspx' method='post'>");
				V_n.Append("<table width='100%' border='0' cellspacing='0' cellpadding='0'>");
				foreach(DataRow drow in ds.Tables["table"].Rows)
				{
					if (openstart==1)
					{
						// The {$...$} tokens are kept literally in the returned markup.
						url="{$Hope_SitUrl$}shops/ShowProduct_"+drow["YX_ID"].ToString()+".html";
					}
					else
					{
						url="{$Hope_SitUrl$}ShowProduct.aspx?YX_MID="+drow["YX_ID"].ToString()+"";
					}
					V_n.Append("<tr>"
						+"<td width='100%' valign='top' >\r\n"
						+"\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t"
						+"<table style='padding:10px;' width='100%' border='0' cellspacing='0' cellpadding='0'>\r\n"
						+"\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t"
						+"\t"
						+"<tr>\r\n"
						+"\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t"
						+"\t\t"
						+"<td width='18%' valign='top'><table width='97%' border='0' cellspacing='0' cellpadding='0' height='70'>");
						
					V_n.Append("<tr>");
					// The checkbox named yx_id carries each product id to product_comp.aspx when
					// the form is submitted.
					V_n.Append( "<td align='middle'><input type=checkbox value="+System.Convert.ToInt32(drow["yx_id"])+" name=yx_id></td><td valign=middle><a href='"+url+"'>"
						+" <IMG height=80 src='"+drow["YX_Spic"].ToString()+"' alt='"+HttpUtility.HtmlEncode(drow["YX_ProductName"].ToString())+"' width=80 border=0></a>  </td>");
					V_n.Append("</tr></table></td>");
					
					
					V_n.Append("<td width='46%' valign='top' style='line-height:22px;padding-left:10px;' align=left>");
					V_n.Append("<a class="+Tstyle+" href='"+url+"'>"+HttpUtility.HtmlEncode(newstr(drow["YX_ProductName"].ToString(),Tnum))+"</a>\n");
					V_n.Append( "&nbsp;&nbsp;&nbsp;&nbsp;<br>");
					// The seller name is URL-encoded for the link target and HTML-encoded for the
					// visible text.
					V_n.Append( "<span class="+Cstyle+">店主:<a href=../infouser.aspx?uin="+HttpContext.Current.Server.UrlEncode( System.Convert.ToString(drow["YX_user"]))+">"+HttpUtility.HtmlEncode(System.Convert.ToString(drow["YX_user"]))+"</a></span><br>");
					V_n.Append( "<span  class="+Cstyle+">信用:"+credit(System.Convert.ToInt32(drow["YX_credit"]))+"</span><br>");
					V_n.Append( "<span  class="+Cstyle+">"+chp.dis_userQQ(System.Convert.ToInt32(drow["yx_userqq"]))+"</span>");
					V_n.Append("<td width=70 align=center><span>");
					// When yx_progmfs is 0, a label chosen by the trimmed yx_comity value is
					// followed by the price. Any other value writes a different label before the
					// price.
					if (System.Convert.ToInt32(drow["yx_progmfs"])==0)
					{
						if (drow["yx_comity"].ToString().Trim()=="团购")
						{
							V_n.Append("团购");
						}
						else
						{
							V_n.Append("一口价");
						}
						V_n.Append("<br><span class='font14'>"+drow["YX_ProPrice"].ToString()+"元</span>");
					}
					else
					{
						V_n.Append("拍卖价<br><span class='font14'>"+drow["YX_ProPrice"].ToString()+"</span>");
					}
					// YX_yhdyf equal to 1 prints a single shipping label; otherwise the three fees
					// from YX_py, YX_kd and YX_EMS are listed.
					if (System.Convert.ToInt32(System.Convert.ToInt32(drow["YX_yhdyf"]))==1)
					{
						V_n.Append("<br>免运费");
					}
					else
					{
						V_n.Append("<br>平邮"+drow["YX_py"].ToString()+"元<br>快递"+drow["YX_kd"].ToString()+"元<br>EMS"+drow["YX_EMS"].ToString()+"元");
					}
					V_n.Append("</td>");
					V_n.Append("<td width=100  align=center><span>");
					// The yx_cs value is written only inside the yx_sf check, and both values go
					// through province.
					if (drow["yx_sf"]!=null&&drow["yx_sf"]!="")
					{
						V_n.Append(province(System.Convert.ToInt32(drow["YX_sf"])).ToString());
						if (drow["yx_cs"]!=null&& drow["yx_cs"]!="")
						{
							V_n.Append(province(System.Convert.ToInt32(drow["yx_cs"])).ToString());
						}
					}
					V_n.Append("</td>");
					
					// sj receives the raw YX_addtime value and YX_Proyxq as an integer.
					V_n.Append("</td><td  align=center><span>"+sj(drow["YX_addtime"],System.Convert.ToInt32(drow["YX_Proyxq"]))+"</td>");
					V_n.Append("</tr></table></td></tr><tr><td height=5 ><div style='border-top-width: 1px;border-top-style: dashed;border-top-color: #CCCCCC;'></div></td></tr>");
					i=i+1;
				}
				V_n.Append("</TABLE>");
			}
			else
			{
				//这是图片块
				V_n.Append("<form action='product_comp.aspx' method='post'>"
				+"<table width='100%' border='0' cellspacing='0' cellpadding='0'>"
				+"\t<tr>");
				foreach(DataRow drow in ds.Tables["table"].Rows)
				{
					if (openstart==1)
					{
						url="{$Hope_SitUrl$}shops/ShowProduct_"+drow["YX_ID"].ToString()+".html";
					}
					else
					{
						url="{$Hope_SitUrl$}ShowProduct.aspx?YX_MID="+drow["YX_ID"].ToString()+"";
					}
					
					// Each product becomes one cell a quarter of the table wide.
					V_n.Append("<td width='25%' valign='top'>\r\n"
					+"\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" 
					+"<table width='100%' border='0' cellspacing='0' cellpadding='0'>\r\n"
					+"\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t"
					+"\t"
					+"<tr>\r\n"
					+"\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t"
					+"\t\t"
					+"<td align=center valign='top'>");
					V_n.Append("<div class=imgListShow><a href='"+url+"'><br>");
					V_n.Append("<IMG height=100 src='"+drow["YX_Spic"].ToString()+"' alt='"+HttpUtility.HtmlEncode(drow["YX_ProductName"].ToString())+"' width=100 border=0></a></div><br>");
					if (System.Convert.ToInt32(drow["yx_progmfs"])==0)
					{
						if (drow["yx_comity"].ToString().Trim()=="团购")
						{
							V_n.Append("团购");
						}
						else
						{
							V_n.Append("一口价");
						}
						V_n.Append("<br><span class='font14'>"+drow["YX_ProPrice"].ToString()+"");
					}
					else
					{
						V_n.Append("拍卖价:<span class='font14'>"+drow["YX_ProPrice"].ToString());
					}
					V_n.Append("</span>元</span>");
					V_n.Append("<br><input type=checkbox value="+System.Convert.ToInt32(drow["yx_id"])+" name=yx_id><a href='"+url+"' class="+Tstyle+"> "+ HttpUtility.HtmlEncode(newstr(drow["YX_ProductName"].ToString(),Tnum))+"</a>\n");
					V_n.Append( "&nbsp;&nbsp;&nbsp;&nbsp;<br>");
					V_n.Append("<span>剩余时间:"+sj(drow["YX_addtime"],System.Convert.ToInt32(drow["YX_Proyxq"]))+"</td>");
					V_n.Append("</tr></table></td>");
					// i%4==0 closes the table row after every fourth cell, so items 4, 8 and 12
					// end rows.
					if (i%4==0)
					{
						V_n.Append("</tr><tr>");
						
					}
					i=i+1;
				}
				V_n.Append("</TABLE>");
			}
			// With no rows drawn, a message and a link back to Default.aspx take the place of the
			// listing.
			if (i==1)
			{
				V_n.Append("<br><font color=red>无相关产品！</font>&nbsp;&nbsp;<a href='{$Hope_SitUrl$}Default.aspx'>返回首页 </a><br>");
			}
			// Exsql.Open is called again before the count command uses Exsql.con.
			Exsql.Open();
			SqlCommand comd= new SqlCommand(sqlcount,Exsql.con);
			// Count parameters are added whenever prosxValues has entries, matching the @prosx
			// names in the count text.
			for(int w=0;w<prosxValues.Count;w++)
			{
				comd.Parameters.AddWithValue("@prosx"+w,prosxValues[w]);
			}
			// PageNum holds the total number of matching rows, not a number of pages.
			PageNum= System.Convert.ToInt32( comd.ExecuteScalar());
			// Example with PageNum 25 and linenum 10: n=30 exceeds 24 and becomes 14, which stays
			// because 14-10 is not negative. n=5 becomes 0 because 5-10 is negative. The adjusted
			// n only reaches Pager, since the rows were already fetched.
			if (n>PageNum-1)
			{
				n=PageNum-linenum-1;
			}
			if (n-linenum<0)
			{
				n=0;
			}
			// Closes the compare form with an image submit button, written whether or not any rows
			// were drawn.
			V_n.Append("<div style='text-align=center'><table><tr><td><input name='imgbtn' type='image' src='{$Hope_SitUrl$}{$Hope_Skin$}images/main_list_btn_02.gif' /></td></tr></table></div></form>");
			if (i!=1)
			{
				// Pager receives the adjusted offset, the total count, the page size and the class
				// field name.
				V_n.Append("<div style='text-align=center'><table>"+this.Pager(n,PageNum,linenum,Par)+"</table></div>");
			}
			// Exsql is closed before the markup is returned.
			Exsql.Close();
			return V_n.ToString();
		}
	}
}
