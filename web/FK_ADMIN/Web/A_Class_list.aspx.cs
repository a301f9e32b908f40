/*
 * Admin page for a two-level menu tree kept in JXC_SHOP_CLASS, where Class_JiChengID is 0 for
 * top-level rows and the parent's Class_ID for child rows. Page_Load first checks the login
 * cookie, then acts on the Action query value: delete a row, flip its Class_Quanxin flag, or swap
 * its Class_PaiXu with a neighbour. On the first request Ye renders the tree as raw HTML. Its
 * links point back to this page with the Action, Id and S values the handlers read.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public partial class web_A_Class_list : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Cookie cokie;
        cokie = new Cookie();
        // An empty name from Cookie.YongHu means no one is signed in, so the request is sent to
        // the login page before any table is touched.
        if (cokie.YongHu() == "") { Response.Redirect("~/FK_ADMIN/Login.aspx"); return; }		
        SQL_Data ConnSql = new SQL_Data();
        int ClassId;
        // A missing or non-numeric Id leaves ClassId at 0.
        int.TryParse(Request.QueryString["Id"], out ClassId);
        // Each action runs during Page_Load, before the list is rendered. The page drawn
        // afterwards therefore already shows the change.
        if (Request.QueryString["Action"] == "Del")
        {
            //Del
            if (ConnSql.ACC_SQL("Delete From JXC_SHOP_CLASS Where Class_ID=" + ClassId) == 1)
            {
                Response.Write("<script language='javascript'>alert('删除 ID:[" + ClassId + "] 信息成功！');window.location.href=\"A_Class_list.aspx\"</script>");
            }
        }
        else if (Request.QueryString["Action"] == "Flag")
        {
            //Flag
            int  Flag;
            // Pass carries the row's current Class_Quanxin as rendered by Ye, so the update writes
            // its opposite: "1" becomes 0, anything else becomes 1.
            if (Request.QueryString["Pass"] == "1")
            {
                Flag = 0; 

            }
            else
            {
                Flag = 1;
            }
            if (ConnSql.ACC_SQL("UPDATE JXC_SHOP_CLASS SET Class_Quanxin ="+ Flag +" Where Class_ID=" + ClassId) == 1)
            {
            }
        }
        else if (Request.QueryString["Action"] == "down")
        {
            //下移
            int Position;
            // S is the row's 1-based position among its siblings, as numbered by Ye. In the
            // sibling table below the row sits at index S-1.
            Position = Convert.ToInt16(Request.QueryString["S"]);
            DataTable Data,Data1;
            Data = ConnSql.ReadTable("Select * From JXC_SHOP_CLASS where Class_ID=" + ClassId +" order by Class_PaiXu");
            // The siblings are the rows sharing the moved row's Class_JiChengID, read in the same
            // Class_PaiXu order Ye used to number them.
            Data1 = ConnSql.ReadTable("Select * From JXC_SHOP_CLASS where Class_JiChengID=" + Data.Rows[0]["Class_JiChengID"].ToString() + " order by Class_PaiXu");
            // Down swaps sort values with the next sibling. For sibling values 10, 20, 30 and S=2,
            // this row takes Rows[2]'s 30.
            ConnSql.ACC_SQL("UPDATE JXC_SHOP_CLASS SET Class_PaiXu =" + Data1.Rows[Position]["Class_PaiXu"].ToString() + " Where Class_ID=" + ClassId);
            // Data1 is a snapshot taken before the first update, so Rows[S-1] still holds this
            // row's old 20, which the next sibling now receives.
            ConnSql.ACC_SQL("UPDATE JXC_SHOP_CLASS SET Class_PaiXu =" + Data1.Rows[Position - 1]["Class_PaiXu"].ToString() + " Where Class_ID=" + Data1.Rows[Position]["Class_ID"].ToString());
        }
        else if (Request.QueryString["Action"] == "up")
        {
            //上移
            int Position;
            // Up mirrors down: the row at index S-1 trades sort values with the previous sibling
            // at index S-2.
            Position = Convert.ToInt16(Request.QueryString["S"]);
            DataTable Data, Data1;
            Data = ConnSql.ReadTable("Select * From JXC_SHOP_CLASS where Class_ID=" + ClassId +" order by Class_PaiXu");
            Data1 = ConnSql.ReadTable("Select * From JXC_SHOP_CLASS where Class_JiChengID=" + Data.Rows[0]["Class_JiChengID"].ToString() + " order by Class_PaiXu");
            // With sibling values 10, 20, 30 and S=2, this row takes Rows[0]'s 10.
            ConnSql.ACC_SQL("UPDATE JXC_SHOP_CLASS SET Class_PaiXu =" + Data1.Rows[Position - 2]["Class_PaiXu"].ToString() + " Where Class_ID=" + ClassId);
            // The previous sibling then gets 20, which is this row's value from the snapshot read
            // before the first update.
            ConnSql.ACC_SQL("UPDATE JXC_SHOP_CLASS SET Class_PaiXu =" + Data1.Rows[Position- 1]["Class_PaiXu"].ToString() + " Where Class_ID=" + Data1.Rows[Position - 2]["Class_ID"].ToString());
        }

        // On a postback nothing is rendered here; the markup is only written on plain GET
        // requests, which is how every link in the list arrives.
        if (!Page.IsPostBack)
        {
            Ye();
        }
    }
    /// <summary>
    /// Builds the complete HTML document as one string and writes it straight to the response. Each
    /// top-level row is followed by its children, both levels sorted by Class_PaiXu.
    /// </summary>
    public void Ye()
    {
        int ID = 0;
        int ID2 = 0;
        string QX="";
        string  Str;
        Str = "";
        Str = Str + "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\" >";
        Str = Str + "<HTML>";
        Str = Str + "<HEAD>";
        Str = Str + "<title>menu</title>";
        Str = Str + "<meta name=\"GENERATOR\" Content=\"Microsoft Visual Studio .NET 7.1\">";
        Str = Str + "<meta name=\"CODE_LANGUAGE\" Content=\"C#\">";
        Str = Str + "<meta name=\"vs_defaultClientScript\" content=\"JavaScript\">";
        Str = Str + "<meta name=\"vs_targetSchema\" content=\"http://schemas.microsoft.com/intellisense/ie5\">";
        Str = Str + "<LINK href=\"/Skin/Grass_roots.css\" type=\"text/css\" rel=\"stylesheet\">";
        Str = Str + "</HEAD>";
        Str = Str + "<body MS_POSITIONING=\"GridLayout\">";
        Str = Str + "<form id=\"Form1\" method=\"post\" runat=\"server\">";
        Str = Str + "<TABLE cellSpacing=\"0\" cellPadding=\"0\" width=\"100%\" border=\"0\">";
        Str = Str + "<TR>";
        Str = Str + "<TD height=\"5\"></TD>";
        Str = Str + "</TR>";
        Str = Str + "</TABLE>";
        Str = Str + "<TABLE cellSpacing=\"1\" cellPadding=\"1\" width=\"99%\" align=\"center\" bgColor=\"#4272d5\" border=\"0\">";
        Str = Str + "<TR>";
        Str = Str + "<TD bgColor=\"#ffffff\">";
        Str = Str + "<TABLE cellSpacing=\"0\" cellPadding=\"0\" width=\"100%\" border=\"0\">";
        Str = Str + "<TR>";
        Str = Str + "<TD class=\"A_title\" align=\"center\">菜单管理</TD>";
        Str = Str + "</TR>";
        Str = Str + "</TABLE>";
        Str = Str + "<TABLE id=\"Table4\" cellSpacing=\"1\" cellPadding=\"0\" width=\"100%\" border=\"0\">";
        Str = Str + "<TR>";
        Str = Str + "<TD bgColor=\"#4272d5\" height=\"1\"></TD>";
        Str = Str + "</TR>";
        Str = Str + "<TR>";
        Str = Str + "<TD>";
        Str = Str + "<table  width=\"100%\" class=A_zone>";
        Str = Str + "<tr align=\"center\">";
        Str = Str + "<td>分类名称</td>";
        Str = Str + "<td>分类描述</td>";
        Str = Str + "<td>排序</td>";
        Str = Str + "<td>属性</td>";
        Str = Str + "<td>操作</td>";
        Str = Str + "</tr>";

        SQL_Data ConnSql = new SQL_Data();
        // Top-level rows are those whose Class_JiChengID is 0.
        DataTable Menus = ConnSql.ReadTable("Select * From JXC_SHOP_CLASS where Class_JiChengID=0 order by Class_PaiXu");
        foreach (DataRow Menu in Menus.Rows)
        {    
             // ID is this row's 1-based position among top-level rows. It becomes the S value of
             // the move links, which Page_Load turns back into a table index.
             ID=ID+1;           
            Str = Str + "<tr class=\"list_tdD\" align=\"center\">";
            Str = Str + "<td>" + HttpUtility.HtmlEncode(Menu["Class_MingCheng"].ToString()) + "</td>";
            Str = Str + "<td>" + HttpUtility.HtmlEncode(Menu["Class_Url"].ToString()) + "</td>";
            Str = Str + "<td align =left>";
            // Arrow choice for the row's position: a lone row gets none, the last gets only up,
            // the first only down, and rows between get both. With three rows, positions 1, 2 and
            // 3 get down, up plus down, and up.
            if (ID == Menus.Rows.Count && ID == 1)
            {
            }
            else if (ID == Menus.Rows.Count)
            {
                Str = Str + "<A HREF=A_Class_list.aspx?Action=up&Id=" + Menu["Class_ID"].ToString() + "&S=" + ID + "><img src=\"/Skin/IMG/icon_up.gif\" border=\"0\"></A>";
            }
            else if (ID == 1)
            {
                Str = Str + "<A HREF=A_Class_list.aspx?Action=down&Id=" + Menu["Class_ID"].ToString() + "&S=" + ID + "><img src=\"/Skin/IMG/icon_down.gif\" border=\"0\"></A>";
            }
            else
            {
                Str = Str + "<A HREF=A_Class_list.aspx?Action=up&Id=" + Menu["Class_ID"].ToString() + "&S=" + ID + "><img src=\"/Skin/IMG/icon_up.gif\" border=\"0\"></A><A HREF=A_Class_list.aspx?Action=down&Id=" + Menu["Class_ID"].ToString() + "&S=" + ID + "><img src=\"/Skin/IMG/icon_down.gif\" border=\"0\"></A>";
            }




            Str = Str + "</td>";
            Str = Str + "<td>一级菜单</td>";
            // The link text reflects the flag's current state: 1 shows the green 取消 link, anything
            // else the red 审核 link. Following either link flips the flag.
            if (Menu["Class_Quanxin"].ToString() == "1")
            { 
			    QX="<FONT COLOR=006600>取消</FONT>";
			}
			else
			{
                QX="<FONT COLOR=ff0000>审核</FONT>";
			}
            // Only top-level rows get a working add-child link, which passes their Class_ID to
            // A_Class.aspx with Action=Add_D. The delete link asks for confirmation in the browser
            // first.
            Str = Str + "<td><A HREF=A_Class.aspX?Action=Add_D&Id=" + Menu["Class_ID"].ToString() + ">添加子菜单 </a>| <A HREF=A_Class.aspX?Action=Edit&Id=" + Menu["Class_ID"].ToString() + ">修改</A> | <A HREF=A_Class_list.aspx?Action=Flag&Id=" + Menu["Class_ID"].ToString() + "&Pass="+Menu["Class_Quanxin"].ToString()+">" + QX + "</A> | <A HREF=A_Class_list.aspx?Action=Del&Id=" + Menu["Class_ID"].ToString() + " onclick='{if(confirm(\"删除后将无法恢复，您真的要删除么？\")){return true;}return false;}'>删除</A> | </td>";
            Str = Str + "</tr>";
            // One query per top-level row fetches its children in Class_PaiXu order. The nesting
            // stops at two levels.
            DataTable SubMenus = ConnSql.ReadTable("Select * From JXC_SHOP_CLASS where Class_JiChengID=" + Menu["Class_ID"] + " order by Class_PaiXu");
            // Child numbering restarts at 0 for each parent. Child S values therefore count
            // positions among siblings, matching the sibling query in Page_Load.
            ID2 = 0;
            foreach (DataRow SubMenu in SubMenus.Rows)
            {
                Str = Str + "<tr class=\"list_tdX\" align=\"center\">";
                Str = Str + "<td>" + HttpUtility.HtmlEncode(SubMenu["Class_MingCheng"].ToString()) + "</td>";
                Str = Str + "<td>" + HttpUtility.HtmlEncode(SubMenu["Class_Url"].ToString()) + "</td>";
              Str = Str + "<td align =right >";

              ID2 = ID2 + 1;
              // Children use the same arrow rules as top-level rows, counted within their own
              // parent.
              if (ID2 == SubMenus.Rows.Count && ID2 == 1)
              {
              }else
              if (ID2 == SubMenus.Rows.Count)
              {
                  Str = Str + "<A HREF=A_Class_list.aspx?Action=up&Id=" + SubMenu["Class_ID"].ToString() + "&S=" + ID2 + "><img src=\"/Skin/IMG/icon_up.gif\" border=\"0\"></A>　";
              }
              else if (ID2 == 1)
              {
                  Str = Str + "　<A HREF=A_Class_list.aspx?Action=down&Id=" + SubMenu["Class_ID"].ToString() + "&S=" + ID2 + "><img src=\"/Skin/IMG/icon_down.gif\" border=\"0\"></A>";
              }
              else
              {
                  Str = Str + "<A HREF=A_Class_list.aspx?Action=up&Id=" + SubMenu["Class_ID"].ToString() + "&S=" + ID2 + "><img src=\"/Skin/IMG/icon_up.gif\" border=\"0\"></A><A HREF=A_Class_list.aspx?Action=down&Id=" + SubMenu["Class_ID"].ToString() + "&S=" + ID2 + "><img src=\"/Skin/IMG/icon_down.gif\" border=\"0\"></A>";
                }




            Str=Str+"</td>";
                Str = Str + "<td>二级菜单</td>";
                if (SubMenu["Class_Quanxin"].ToString() == "1")
                {
                    QX = "<FONT COLOR=006600>取消</FONT>";
                }
                else
                {
                    QX = "<FONT COLOR=ff0000>审核</FONT>";
                }
                // The add-child entry is greyed text without a link, so a child row can't get
                // children of its own here.
                Str = Str + "<td><a><FONT color=#dfdfdf>添加子菜单</FONT></a> | <A HREF=A_Class.aspX?Action=Edit&Id=" + SubMenu["Class_ID"].ToString() + ">修改</A> | <A HREF=A_Class_list.aspx?Action=Flag&Id=" + SubMenu["Class_ID"].ToString() + "&Pass=" + SubMenu["Class_Quanxin"].ToString() + ">" + QX + "</A> | <A HREF=A_Class_list.aspx?Action=Del&Id=" + SubMenu["Class_ID"].ToString() + " onclick='{if(confirm(\"删除后将无法恢复，您真的要删除么？\")){return true;}return false;}'>删除</A> | </td>";
                Str = Str + "</tr>";
            }     
        }
        Str = Str + "</TABLE>";
        Str = Str + "</TD>";
        Str = Str + "</TR>";
        Str = Str + "</TABLE>";
        Str = Str + "</TD>";
        Str = Str + "</TR>";
        Str = Str + "</TABLE>";
        Str = Str + "<TABLE cellSpacing=\"0\" cellPadding=\"0\" width=\"100%\">";
        Str = Str + "<TR>";
        Str = Str + "<TD height=\"5\">";
        Str = Str + "</TD>";
        Str = Str + "</TR>";
        Str = Str + "</TABLE>";
        Str = Str + "</form>";
        Str = Str + "</body>";
        Str = Str + "</HTML>";
       // The whole page goes out through Response.Write, outside the control tree.
       Response.Write(Str);
    }

}
