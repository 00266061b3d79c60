/*
 * Renders one page of records from the view v_zhwin into TableA for a logged-in manager, followed
 * by a subtotal row for that page and a grand-total row for every matching record. Page_Load reads
 * the page size and connection string from Application state and checks the login. It then stores
 * the TM, D3 and P3 stop flags in Session and turns each flag that is not "play" into a ChipType
 * exclusion before calling ImageShow. ImageShow chooses the percentage columns by admin level,
 * builds the filter from the query string and loads the page through ClsDataManage. It fills the
 * pager through ShowPageNo, adds the rows and subtotal, then passes the same filter to ImageSum so
 * the totals cover the same records. Every method runs on the myConnection field that Page_Load
 * opens, and each method turns its errors into a script alert instead of rethrowing them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class adminZ_MWebLh_ztoday_chip : System.Web.UI.Page
{
		protected HtmlHead Head1;
		protected HtmlSelect DDPage;
		protected Label ContSumPage;
		protected Label LabAdminLevel;
		protected HtmlTable TableA;
		protected HtmlForm form1;

		#region "公共定义"
		/// <summary>
		/// Created and opened in Page_Load and closed at its end or in its catch blocks; ImageShow,
		/// ShowPageNo's caller and ImageSum all query through it while it is open.
		/// </summary>
		System.Data.OleDb.OleDbConnection myConnection;
		/// <summary>
		/// The default of 10 is replaced in Page_Load by Application["MyShowPageRowNumber"];
		/// PageRow * PageCol is the number of records fetched per page.
		/// </summary>
		int PageRow = 10; //一页显示的行数
		/// <summary>
		/// With one column, each record gets its own table row, so the record index cc equals the
		/// row index i.
		/// </summary>
		int PageCol = 1; //一页显示的列数
		/// <summary>
		/// Taken from the Pageid query string, or 1 when it is absent; a non-numeric Pageid makes
		/// int.Parse throw into the general catch.
		/// </summary>
		int NowPage;//当前页
		#endregion

		protected void Page_Load(object sender, EventArgs e)
		{
			try
			{
				string ShowPageRowCount = Application["MyShowPageRowNumber"].ToString();
				PageRow = int.Parse(ShowPageRowCount);

				myConnection = new System.Data.OleDb.OleDbConnection(Application["MySqlConn"].ToString());
				SystemItemClass M_Sic = new SystemItemClass(Application["TimeZone"].ToString());
				M_Sic.SqlConn = Application["MySqlConn"].ToString();

				//会员登陆验证
				if (!M_Sic.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString())) { return; }

				// The login check above returns before the connection is opened, so a failed login
				// touches no database state.
				if (Request.QueryString["Pageid"] == null)
				{
					NowPage = 1;
				}
				else
				{
					NowPage = int.Parse(Request.QueryString["Pageid"]);
				}
				myConnection.Open();
				ClsPlayStop cPs = new ClsPlayStop();
				string m_Stop = "";
                // ASP.NET session keys are case-insensitive, so "cono" here and "CoNo" in the
                // queries below read the same entry.
                string CoNo = Session["cono"].ToString(); 
                // Each call uses the same table name with a different type code, and the result is
                // cached in Session for later requests as well as for the filter built just below.
                m_Stop = cPs.RefreshSessionStop(this.Page, CoNo, Application["TimeZone"].ToString(), myConnection, "tmwinend", "TM");
                Session["TmStop"] = m_Stop;
				m_Stop = cPs.RefreshSessionStop(this.Page, CoNo, Application["TimeZone"].ToString(), myConnection, "tmwinend", "D3");
				Session["D3Stop"] = m_Stop;
				m_Stop = cPs.RefreshSessionStop(this.Page, CoNo, Application["TimeZone"].ToString(), myConnection, "tmwinend", "P3");
				Session["P3Stop"] = m_Stop;
				// Each game whose stop flag is not "play" is excluded by its ChipType, e.g. TM and
				// P3 at "play" and D3 otherwise gives " and ChipType <> 1 "; the string reaches
				// ImageShow as vShowType.
				string whereSql = "";
				if (Session["TmStop"].ToString() != "play")
				{
					whereSql += " and ChipType <> 0 ";
				}
				if (Session["D3Stop"].ToString() != "play")
				{
					whereSql += " and ChipType <> 1 ";
				}
				if (Session["P3Stop"].ToString() != "play")
				{
					whereSql += " and  ChipType <> 2 ";
				}

				// ImageShow and the ImageSum call inside it finish before the connection is closed
				// on the next line.
				ImageShow(NowPage, whereSql);
				myConnection.Close();
			}
			catch (System.Data.OleDb.OleDbException err)
			{
				myConnection.Close();
				Response.Write("<script>alert('提示信息！ " + err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
			}
			catch (System.Exception err)
			{
				myConnection.Close();
				Response.Write("<script>alert('错误信息！ " + err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
			}
		}

		/// <summary>
		/// Fills the page drop-down and the total-page label from the record count and the start
		/// offset of the current page.
		/// </summary>
		private void ShowPageNo(int vPageRowCount, long vRecordStartId, long vGetRecordCount)
		{
			try
			{
				long PageCount = 0;
				// Dividing as decimal keeps the fraction, so 25 records at 10 per page give
				// Ceiling(2.5) = 3 pages, where integer division would give 2.
				PageCount = (long)System.Decimal.Ceiling(vGetRecordCount / (decimal)vPageRowCount);
				// Current page number: a start offset of 20 at 10 per page gives 20/10 + 1 = 3.
				// The offset is always a multiple of the page size here, so Ceiling changes
				// nothing.
				long ii = (long)System.Decimal.Ceiling((vRecordStartId / (decimal)vPageRowCount) + 1);
				// The list is rebuilt only on the first request, so on postback the selection kept
				// in view state survives; ContSumPage is still refreshed every time.
				if (!this.Page.IsPostBack)
				{
					DDPage.Items.Clear();
					for (int i = 0; i < PageCount; i++)
					{
						int ic = i + 1;
						DDPage.Items.Add(ic.ToString());
					}

					// A Pageid past the end, e.g. page 5 of 3, selects the last page instead.
					if (ii > PageCount)
					{
						DDPage.Value = PageCount.ToString();
					}
					else
					{
						DDPage.Value = ii.ToString();
					}
				}
				ContSumPage.Text = PageCount.ToString();
			}
			catch (System.Data.OleDb.OleDbException err)
			{
				Response.Write("<script>alert('提示信息！ \\r" + err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
			}
			catch (System.Exception err)
			{
				Response.Write("<script>alert('错误信息！ \\r" + err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
			}
		}

		/// <param name="LNowPage">页码</param>
		/// <param name="vShowType">显示类型</param>
		private void ImageShow(int LNowPage, string vShowType)
		{
			// Overwritten below; it picks which set of percentage columns is shown and is compared
			// with the viewer's own level.
			int AdminLevel = 3;
			int ThisAdminLevel = 0;
			string ManagePercentSql = "";
			try
			{
				// A level in the query string lets a viewer look at another level's figures;
				// without it the viewer's own session level is used.
				if (Request.QueryString["AdminLevel"] == null)
				{
					AdminLevel = int.Parse(Session["AdminLevel"].ToString());
				}
				else
				{
					AdminLevel = int.Parse(Request.QueryString["AdminLevel"].ToString());
				}

				// Levels 0 to 2 select the A, B and C columns, and 3 and 4 both select D. Any
				// other value leaves ManagePercentSql empty, so PercentNum is missing from the
				// SELECT and reading it later fails into the general catch.
				switch (AdminLevel)
				{
					case 0://管理员
						LabAdminLevel.Text = "管理员";
						// TmjePercent is defined earlier in the same list and reused. With tmwinje
						// 100 and PercentNumA 5, TmjePercent is 50, TmOutJe is -(100-50) = -50 and
						// TmGetJe is 100-50-100 = -50. With tmje 200, TmPercentJe is 200*5/10 =
						// 100.
						ManagePercentSql = " ta1.PercentNumA as PercentNum,(tmje * PercentNumA)/10 as TmPercentJe,(tmwinje * PercentNumA)/10 as TmjePercent,  ( ta1.tmwinje) as tmwinjeMange,( tmje * TmTypeFsA  /100) as tmfsjeMange,  -( ta1.tmwinje  -  TmjePercent ) as TmOutJe , ( ta1.tmwinje  -  TmjePercent - ta1.tmwinje ) as TmGetJe ,";
						break;
					case 1://股东
						LabAdminLevel.Text = "股东";
						ManagePercentSql = " ta1.PercentNumB as PercentNum,(tmje * PercentNumB)/10 as TmPercentJe,(tmwinje * PercentNumB)/10 as TmjePercent,  ( ta1.tmwinje) as tmwinjeMange,( tmje * TmTypeFsB  /100) as tmfsjeMange,  -( ta1.tmwinje  -  TmjePercent ) as TmOutJe , ( ta1.tmwinje  -  TmjePercent - ta1.tmwinje ) as TmGetJe ,";
						break;
					case 2://总代理
						LabAdminLevel.Text = "总代理";
						ManagePercentSql = " ta1.PercentNumC as PercentNum,(tmje * PercentNumC)/10 as TmPercentJe,(tmwinje * PercentNumC)/10 as TmjePercent,  ( ta1.tmwinje) as tmwinjeMange,( tmje * TmTypeFsC  /100) as tmfsjeMange,  -( ta1.tmwinje  -  TmjePercent ) as TmOutJe , ( ta1.tmwinje  -  TmjePercent - ta1.tmwinje ) as TmGetJe ,";
						break;
					case 3://代理
						LabAdminLevel.Text = "代理";
						ManagePercentSql = " ta1.PercentNumD as PercentNum,(tmje * PercentNumD)/10 as TmPercentJe,(tmwinje * PercentNumD)/10 as TmjePercent,  ( ta1.tmwinje) as tmwinjeMange,( tmje * TmTypeFsD  /100) as tmfsjeMange,  -( ta1.tmwinje  -  TmjePercent ) as TmOutJe , ( ta1.tmwinje  -  TmjePercent - ta1.tmwinje ) as TmGetJe ,";
						break;
					case 4://代理
						LabAdminLevel.Text = "代理";
						ManagePercentSql = " ta1.PercentNumD as PercentNum,(tmje * PercentNumD)/10 as TmPercentJe,(tmwinje * PercentNumD)/10 as TmjePercent,  ( ta1.tmwinje) as tmwinjeMange,( tmje * TmTypeFsD  /100) as tmfsjeMange,  -( ta1.tmwinje  -  TmjePercent ) as TmOutJe , ( ta1.tmwinje  -  TmjePercent - ta1.tmwinje ) as TmGetJe ,";
						break;
				}
				// A smaller number is a higher level, so a viewer at level 2 asking for level 1 is
				// sent back before any query runs; equal or larger requested levels are allowed.
				ThisAdminLevel = int.Parse(Session["AdminLevel"].ToString());
				if (ThisAdminLevel > AdminLevel)
				{
					Response.Write("<script>history.back()</script>");
					return;
				}

				NowPage = LNowPage;
				string cssql = "";
				#region "筛选条件"
				// LA to LG map to UserLevel 0 to 6 and any other value adds no condition. This
				// branch assigns rather than appends, so it must stay the first filter.
				if (Request.QueryString["ltype"] != null)
				{
					switch (Request.QueryString["ltype"].ToString())
					{
						case "LA":
							cssql = " and UserLevel = 0 ";
							break;
						case "LB":
							cssql = " and UserLevel = 1 ";
							break;
						case "LC":
							cssql = " and UserLevel = 2 ";
							break;
						case "LD":
							cssql = " and UserLevel = 3 ";
							break;
						case "LE":
							cssql = " and UserLevel = 4 ";
							break;
						case "LF":
							cssql = " and UserLevel = 5 ";
							break;
						case "LG":
							cssql = " and UserLevel = 6 ";
							break;
						default:
							cssql = "  ";
							break;
					}
				}
				// Single quotes are doubled so each query-string value stays inside its SQL string
				// literal.
				if (Request.QueryString["TmTypeId"] != null && Request.QueryString["TmTypeId"] != "")
				{
					cssql = cssql + " and TmTypeId='" + Request.QueryString["TmTypeId"].ToString().Replace("'", "''") + "'";
				}
				if (Request.QueryString["tmnoValue"] != null && Request.QueryString["tmnoValue"] != "")
				{
					// A tmnoValue filter also limits the rows to TmClassId '01' or '41'.
					cssql = cssql + " and tmnoValue = '" + Request.QueryString["tmnoValue"].ToString().Replace("'", "''") + "' and (TmClassId = '01' or TmClassId = '41') ";
				}

				if (Request.QueryString["UserId"] != null && Request.QueryString["UserId"] != "")
				{
					cssql = cssql + " and UserId ='" + Request.QueryString["UserId"].ToString().Replace("'", "''") + "'";
				}
				if (Request.QueryString["Class_id"] != null && Request.QueryString["Class_id"] != "")
				{
					// Class_id is matched as a prefix, which narrows within the session's own
					// class_id prefix added in the base query.
					cssql = cssql + " and Class_id like '" + Request.QueryString["Class_id"].ToString().Replace("'", "''") + "%'";
				}
				string ctype = "";
				if (Request.QueryString["ctype"] != null)
				{
					ctype = Request.QueryString["ctype"];
				}
				// ctype is compared upper-cased. ZH or an absent value adds nothing, and TM, D3
				// and P3 pin ChipType to 0, 1 and 2. ctype=D3 while D3 is stopped yields both "=
				// 1" and "<> 1", so no rows match.
				switch (ctype.ToUpper())//  
				{
					case "ZH"://棋牌
						break;
					case "TM"://六合彩
                        cssql += " and (ChipType = 0) ";
                        break;
					case "D3": //3D
                        cssql += " and (ChipType = 1) ";
                        break;
					case "P3"://排列3
                        cssql += " and (ChipType = 2) ";
                        break;
				}
				// The stop exclusions go last, and the finished cssql is also passed to ImageSum
				// so the grand total uses the same filter.
				cssql += vShowType;

				#endregion


				int m_count = 0;
				double m_TmPercentJe_sum = 0;
				double m_tmjeFs_sum = 0;
				double m_tmje_sum = 0;
				double m_tmwinje_sum = 0;
				double m_tmfsjeMange_sum = 0;
				double m_tmwinjeMange_sum = 0;
				double m_TmOutJe_Sum = 0;
				double m_TmGetJe_Sum = 0;

				// Indexed by UserLevel, so only levels 0 to 6 display; any other level throws into
				// the general catch.
				string[] LevelName = { "A", "B", "C", "D", "E", "F", "G" };
				string mysql = "";
				// ManagePercentSql ends with a comma, so it must sit between tmjeFs and UserId.
				// The base conditions limit rows to undeleted, unfinished records of the session's
				// CoNo and class_id prefix.
				mysql = "SELECT  SYSID,chiptype, tmDateNo, TmTypeId, TmTypeName, tmnouser, tmno,tmnoMemo, tmje, TmTypePl,TmTypeFs ,tmwinje,   tmje * TmTypeFs  /100 AS tmjeFs ,    "
						+ ManagePercentSql
						+ " UserId,UserName, userDate,TmClassId ,TmClassName, UserLevel  AS UserLevel  FROM v_zhwin as ta1  WHERE ManageDelete =0 and manageover = 0  and CoNo='" + Session["CoNo"] + "' and class_id like '" + Session["class_id"].ToString() + "%' "
						+ cssql
						+ " ORDER BY sysid DESC ";
				// Uses the same conditions as mysql without ORDER BY; the filter columns are
				// unqualified, so they still resolve under the alias t used by GetRecordCount.
				string CountSql;
				CountSql = "ManageDelete =0 and manageover = 0  and CoNo='" + Session["CoNo"] + "' and class_id like '" + Session["class_id"].ToString() + "%' "
						+ cssql + "   ";

				DataSet ds = new DataSet();
				ClsDataManage myDataManage = new ClsDataManage(Application["TimeZone"].ToString());
				myDataManage.SetMyConnection = myConnection;
				// Zero-based offset of the first record on the page: page 3 at 10 per page gives
				// 20.
				int Startcount = (LNowPage - 1) * (PageRow * PageCol);
				long ipagecount = PageRow * PageCol;
				myDataManage.GetDataSetList(ref ds, mysql, Startcount, ipagecount);

				// Counts matching records across all pages, which is what the pager needs; the
				// DataSet holds only the current page.
				long appcount = myDataManage.GetRecordCount(this.Page, "v_zhwin as t ", "where " + CountSql);
				ShowPageNo(PageRow * PageCol, Startcount, appcount);

				HtmlTableCell appcell;
				HtmlTableRow fRow;
				// Only a level-0 viewer gets the extra column, and TableA.Rows[0] is expected to
				// be the header row it is added to.
				if (ThisAdminLevel == 0)
				{
					appcell = new HtmlTableCell();
					appcell.InnerText = "操作";
					appcell.RowSpan = 2;
					TableA.Rows[0].Cells.Add(appcell);
				}

				// Slots beyond the fetched record count leave fRow empty, and the Controls.Count
				// check keeps such rows out of the table.
				for (int i = 0; i < PageRow; i++)
				{
					fRow = new HtmlTableRow();
					for (int j = 0; j < PageCol; j++)
					{
						int cc = i * PageCol + j;
						if (cc < ds.Tables[0].Rows.Count && cc > -1)
						{
							DataRow row = ds.Tables[0].Rows[cc];

							appcell = new HtmlTableCell();
							appcell.InnerHtml = "<P class=\"tdbg\" align=\"center\"><FONT color=\"#000080\">" + HttpUtility.HtmlEncode(row["UserId"].ToString()) + "  </font><br><font color=\"#800000\">" + HttpUtility.HtmlEncode(row["userName"].ToString()) + "</FONT></P>";
							fRow.Controls.Add(appcell);

							appcell = new HtmlTableCell();
							// Only the time part of userDate is shown; a value DateTime.Parse
							// rejects throws into the general catch.
							appcell.InnerHtml = "<P class=\"tdbg\" align=\"center\"><FONT color=\"#000080\">" + row["sysid"].ToString() + "  </font><br><font color=\"#800000\">" + DateTime.Parse(row["userDate"].ToString()).ToString("HH:mm:ss") + "</FONT></P>";
							fRow.Controls.Add(appcell);

							appcell = new HtmlTableCell();
							appcell.InnerHtml = "<P align=\"center\">" + HttpUtility.HtmlEncode(row["TmClassName"].ToString()) + "</P>";
							fRow.Controls.Add(appcell);

							appcell = new HtmlTableCell();
							appcell.InnerHtml = "<P class=\"tdbg\" >" + LevelName[int.Parse(row["UserLevel"].ToString())] + "</P>";
							fRow.Controls.Add(appcell);

							appcell = new HtmlTableCell();
							string inputtype = "";
							// tmnouser codes 0 to 3 get their own label and any other code gets
							// the default one.
							switch (row["tmnouser"].ToString())
							{
								case "0": inputtype = "普通输入"; break;
								case "1": inputtype = "超快速输入"; break;
								case "2": inputtype = "快速输入"; break;
								case "3": inputtype = "外接输入"; break;
								default: inputtype = "其它输入"; break;
							}

							// "0.###" drops trailing zeros, so a TmTypePl of 1.9500 shows as 1.95.
							appcell.InnerHtml = "<P class=\"tdbg\" align=\"center\">第" + HttpUtility.HtmlEncode(row["tmDateNo"].ToString()) + "期 <font color=\"#800000\"> " + HttpUtility.HtmlEncode(row["tmnoMemo"].ToString()) + " </font><font color=\"000000\"> @ </font><font color=\"#800000\"><B>" + decimal.Parse(row["TmTypePl"].ToString()).ToString("0.###") + " </B></font><br><font color=\"#000080\">" + inputtype + "</FONT></P>";
							fRow.Controls.Add(appcell);

							appcell = new HtmlTableCell();
							appcell.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + row["tmje"].ToString() + "</P>";
							fRow.Controls.Add(appcell);

							appcell = new HtmlTableCell();
							appcell.InnerHtml = "<P class=\"tdbg\" align=\"center\"><FONT color=\"#000080\">" + row["TmTypeFs"].ToString() + "  </font></P>";
							fRow.Controls.Add(appcell);

							appcell = new HtmlTableCell();
							appcell.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + row["tmjeFs"].ToString() + "</P>";
							fRow.Controls.Add(appcell);

							appcell = new HtmlTableCell();
							appcell.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + row["tmwinje"].ToString() + "</P>";
							fRow.Controls.Add(appcell);

							appcell = new HtmlTableCell();
							appcell.InnerHtml = "<P align=\"right\">" + row["PercentNum"].ToString() + "</P>";
							fRow.Controls.Add(appcell);

							appcell = new HtmlTableCell();
							appcell.InnerHtml = "<P align=\"right\">" + row["TmPercentJe"].ToString() + "</P>";
							fRow.Controls.Add(appcell);

							appcell = new HtmlTableCell();
							appcell.InnerHtml = "<P  class=\"tdbg\" >" + row["tmfsjeMange"].ToString() + "</P>";
							fRow.Controls.Add(appcell);

							appcell = new HtmlTableCell();
							appcell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + row["tmwinjeMange"].ToString() + "</P>";
							fRow.Controls.Add(appcell);

							appcell = new HtmlTableCell();
							appcell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + row["TmOutJe"].ToString() + "</P>";
							fRow.Controls.Add(appcell);

							appcell = new HtmlTableCell();
							appcell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + row["TmGetJe"].ToString() + "</P>";
							fRow.Controls.Add(appcell);

							if (ThisAdminLevel == 0)
							{
								appcell = new HtmlTableCell();
								// Passes chiptype and sysid from its fourth character onward to
								// the page's chip_delete script, so sysid must be at least three
								// characters long.
								appcell.InnerHtml = "<input onclick=\"chip_delete('" + row["chiptype"].ToString() + "','" + row["sysid"].ToString().Substring(3) + "');\" type=\"button\" value=\"删除\" />";
								fRow.Controls.Add(appcell);
							}
							// Page subtotals are parsed from the cell strings, so a null value in
							// any of these columns gives an empty string and throws
							// FormatException.
							m_tmjeFs_sum += double.Parse(row["tmjeFs"].ToString());
							m_tmje_sum += double.Parse(row["tmje"].ToString());
							m_tmwinje_sum += double.Parse(row["tmwinje"].ToString());
							m_TmPercentJe_sum += double.Parse(row["TmPercentJe"].ToString());

							m_tmfsjeMange_sum += double.Parse(row["tmfsjeMange"].ToString());
							m_tmwinjeMange_sum += double.Parse(row["tmwinjeMange"].ToString());

							m_TmOutJe_Sum += double.Parse(row["TmOutJe"].ToString());
							m_TmGetJe_Sum += double.Parse(row["TmGetJe"].ToString());
							m_count += 1;

							fRow.Attributes.Add("onmousedown", "light_bar(this,'clk')");
							fRow.Attributes.Add("onmouseover", "light_bar(this,'ovr')");
							fRow.Attributes.Add("onmouseout", "light_bar(this,'out')");
							fRow.Attributes.Add("class", "m_rig");
							// The ID joins the first two characters of sysid with everything after
							// the third, so "XY9123" becomes "Row_XY123".
							fRow.ID = "Row_" + row["sysid"].ToString().Substring(0, 2) + row["sysid"].ToString().Substring(3);
						}

						if (fRow.Controls.Count > 0)
						{
							TableA.Rows.Add(fRow);
						}

					}
				}
				ds.Dispose();

				// The spans 1, 4, 1, 2, 1, 2 and four single cells add up to the 15 data cells of
				// each record row.
				appcell = new HtmlTableCell();
				fRow = new HtmlTableRow();
				appcell.InnerHtml = "<P  class=\"tdbg\"  align=\"center\">小计</P>";
				fRow.Controls.Add(appcell);

				appcell = new HtmlTableCell();
				appcell.ColSpan = 4;
				appcell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + m_count.ToString() + "</P>";
				fRow.Controls.Add(appcell);

				appcell = new HtmlTableCell();
				appcell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + m_tmje_sum.ToString() + "</P>";
				fRow.Controls.Add(appcell);

				appcell = new HtmlTableCell();
				appcell.ColSpan = 2;
				appcell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + m_tmjeFs_sum.ToString() + "</P>";
				fRow.Controls.Add(appcell);

				appcell = new HtmlTableCell();
				appcell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + m_tmwinje_sum.ToString() + "</P>";
				fRow.Controls.Add(appcell);
				appcell = new HtmlTableCell();
				appcell.ColSpan = 2;
				appcell.InnerHtml = "<P   align=\"right\">" + m_TmPercentJe_sum.ToString() + "</P>";
				fRow.Controls.Add(appcell);


				appcell = new HtmlTableCell();
				// The "#" format rounds to a whole number (12.6 shows as 13) and renders zero as
				// an empty string.
				appcell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + m_tmfsjeMange_sum.ToString("#") + "</P>";
				fRow.Controls.Add(appcell);


				appcell = new HtmlTableCell();
				appcell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + m_tmwinjeMange_sum.ToString() + "</P>";
				fRow.Controls.Add(appcell);

				appcell = new HtmlTableCell();
				appcell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + m_TmOutJe_Sum.ToString() + "</P>";
				fRow.Controls.Add(appcell);

				appcell = new HtmlTableCell();
				appcell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + m_TmGetJe_Sum.ToString() + "</P>";
				fRow.Controls.Add(appcell);


				// RowSpan 2 fills the delete column for both this subtotal row and the grand-total
				// row that ImageSum adds beneath it, which has no cell for that column.
				if (ThisAdminLevel == 0)
				{
					appcell = new HtmlTableCell();
					appcell.RowSpan = 2;
					fRow.Controls.Add(appcell);
				}
				fRow.Attributes.Add("class", "m_rig_re");

				TableA.Rows.Add(fRow);

				// Called after the subtotal row is added, so the grand-total row lands directly
				// below it.
				ImageSum(AdminLevel, cssql);

			}
			catch (System.Data.OleDb.OleDbException err)
			{
				Response.Write("<script>alert('提示信息！ " + err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
			}
			catch (System.Exception err)
			{
				Response.Write("<script>alert('错误信息！ " + err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
			}
		}




		/// <summary>
		/// Adds one grand-total row computed by SQL aggregates over every record matching
		/// vWhereSql, not just the current page.
		/// </summary>
		private void ImageSum(int vAdminLevel, string vWhereSql)
		{
			try
			{
				string ManagePercentSql = "";
				// Mirrors the column choice in ImageShow. TmGetJe_sum is the negated
				// TmjePercent_sum, matching the per-row TmGetJe, which also reduces to
				// -TmjePercent.
				switch (vAdminLevel)
				{
					case 0://管理员
						ManagePercentSql = " sum( ta1.tmwinje) as tmwinjeMange_sum,Round(sum( tmje * TmTypeFsA  /100)) as tmfsjeMange_sum, sum( (tmwinje * PercentNumA)/10 ) as TmjePercent_sum,Round(sum((tmje * PercentNumA)/10)) as TmPercentJe_sum,-( sum( ta1.tmwinje)  -  TmjePercent_sum ) as TmOutJe_sum ,(  -  TmjePercent_sum ) as TmGetJe_sum ";
						break;
					case 1://股东
						ManagePercentSql = " sum( ta1.tmwinje) as tmwinjeMange_sum,Round(sum( tmje * TmTypeFsB  /100)) as tmfsjeMange_sum, sum( (tmwinje * PercentNumB)/10 ) as TmjePercent_sum,Round(sum((tmje * PercentNumB)/10)) as TmPercentJe_sum,-( sum( ta1.tmwinje)  -  TmjePercent_sum ) as TmOutJe_sum ,(  -  TmjePercent_sum ) as TmGetJe_sum ";
						break;
					case 2://总代理
						ManagePercentSql = " sum( ta1.tmwinje) as tmwinjeMange_sum,Round(sum( tmje * TmTypeFsC  /100)) as tmfsjeMange_sum, sum( (tmwinje * PercentNumC)/10 ) as TmjePercent_sum,Round(sum((tmje * PercentNumC)/10)) as TmPercentJe_sum,-( sum( ta1.tmwinje)  -  TmjePercent_sum ) as TmOutJe_sum ,(  -  TmjePercent_sum ) as TmGetJe_sum ";
						break;
					case 3://代理
						ManagePercentSql = " sum( ta1.tmwinje) as tmwinjeMange_sum,Round(sum( tmje * TmTypeFsD  /100)) as tmfsjeMange_sum, sum( (tmwinje * PercentNumD)/10 ) as TmjePercent_sum,Round(sum((tmje * PercentNumD)/10)) as TmPercentJe_sum,-( sum( ta1.tmwinje)  -  TmjePercent_sum ) as TmOutJe_sum ,(  -  TmjePercent_sum ) as TmGetJe_sum ";
						break;
					case 4://代理
						ManagePercentSql = " sum( ta1.tmwinje) as tmwinjeMange_sum,Round(sum( tmje * TmTypeFsD  /100)) as tmfsjeMange_sum, sum( (tmwinje * PercentNumD)/10 ) as TmjePercent_sum,Round(sum((tmje * PercentNumD)/10)) as TmPercentJe_sum,-( sum( ta1.tmwinje)  -  TmjePercent_sum ) as TmOutJe_sum ,(  -  TmjePercent_sum ) as TmGetJe_sum ";
						break;
				}
				string mysql = "";
				// Aggregates without GROUP BY return a single row, so the loop below builds
				// exactly one total row.
				mysql = "SELECT  count(sysid) as rcount,sum(tmje) as tmje, sum(tmwinje) as tmwinje,Round(sum(tmje * TmTypeFs  /100 )) AS tmjeFs,"
						+ ManagePercentSql
						+ " FROM V_ZhWin as ta1 WHERE ManageDelete =0 and manageover = 0  and CoNo='" + Session["CoNo"] + "' and class_id like '" + Session["class_id"].ToString() + "%' "
						+ vWhereSql + "    ";
				System.Data.OleDb.OleDbCommand myCommand = new System.Data.OleDb.OleDbCommand(mysql, myConnection);
				// Runs on the connection Page_Load opened; the reader is closed after the loop so
				// the connection can be closed by Page_Load.
				System.Data.OleDb.OleDbDataReader myReader = myCommand.ExecuteReader();
				while (myReader.Read())
				{
					double m_tmje_sum = 0;
					// With no matching records the sums come back null and read as empty strings,
					// so these checks keep the parsed values at 0.
					if ("" != myReader["tmje"].ToString())
					{
						m_tmje_sum = double.Parse(myReader["tmje"].ToString());
					}
					double m_tmwinje_sum = 0;
					if ("" != myReader["tmwinje"].ToString())
					{
						m_tmwinje_sum = double.Parse(myReader["tmwinje"].ToString());
					}

					HtmlTableCell appcell = new HtmlTableCell();
					HtmlTableRow fRow = new HtmlTableRow();
					appcell.InnerHtml = "<P  class=\"tdbg\"  align=\"center\">总计</P>";
					fRow.Controls.Add(appcell);

					appcell = new HtmlTableCell();
					appcell.ColSpan = 4;
					appcell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + myReader["rcount"].ToString() + "</P>";
					fRow.Controls.Add(appcell);

					appcell = new HtmlTableCell();
					appcell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + myReader["tmje"].ToString() + "</P>";
					fRow.Controls.Add(appcell);

					appcell = new HtmlTableCell();
					appcell.ColSpan = 2;
					appcell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + myReader["tmjeFs"].ToString() + "</P>";
					fRow.Controls.Add(appcell);

					appcell = new HtmlTableCell();
					// The parsed value is used here, so an empty result shows 0; the other cells
					// print the reader values as they are.
					appcell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + m_tmwinje_sum.ToString() + "</P>";
					fRow.Controls.Add(appcell);
					appcell = new HtmlTableCell();
					appcell.ColSpan = 2;
					appcell.InnerHtml = "<P align=\"right\">" + myReader["TmPercentJe_sum"].ToString() + "</P>";
					fRow.Controls.Add(appcell);


					appcell = new HtmlTableCell();
					appcell.InnerHtml = "<P  class=\"tdbg\" >" + myReader["tmfsjeMange_sum"].ToString() + "</P>";
					fRow.Controls.Add(appcell);


					appcell = new HtmlTableCell();
					appcell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + myReader["tmwinjeMange_sum"].ToString() + "</P>";
					fRow.Controls.Add(appcell);

					appcell = new HtmlTableCell();
					appcell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + myReader["TmOutJe_sum"].ToString() + "</P>";
					fRow.Controls.Add(appcell);

					appcell = new HtmlTableCell();
					appcell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + myReader["TmGetJe_sum"].ToString() + "</P>";
					fRow.Controls.Add(appcell);

					// Uses the same cell layout as the subtotal row; the delete column is covered
					// by the RowSpan cell added there.
					fRow.Attributes.Add("class", "m_rig_to");
					TableA.Rows.Add(fRow);
				}
				myReader.Close();
			}
			catch (System.Data.OleDb.OleDbException err)
			{
				Response.Write("<script>alert('提示信息！ " + err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
			}
			catch (System.Exception err)
			{
				Response.Write("<script>alert('错误信息！ " + err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
			}
		}
}
