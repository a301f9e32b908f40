/*
 * Builds a printable sales service slip for the account rows chosen in the query string. Page_Load
 * checks the login cookie and turns the printid list into an id query. It hands that query to
 * xfye. xfye reads the matching rows and one config row and builds one HTML string: buyer details,
 * numbered item rows, blank padding rows, the total in capital numerals, then a seller footer. It
 * writes this string out with a script that opens the print dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class web_B_Print : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        // An empty login name sends the user to the login page. The one-argument Response.Redirect
        // ends the request, so nothing below runs.
        Cookie Coo = new Cookie();
        if (Coo.YongHu() == "")
        {
            Response.Redirect("~/FK_ADMIN/Login.aspx");
        }
        List<string> ids = new List<string>();
        // A missing printid becomes an empty string, and its one empty piece fails TryParse. Only
        // parsed integers, rewritten by ToString, reach the SQL text. For example "3, 7,x" yields
        // 3 and 7.
        foreach (string id in (Request.QueryString["printid"] ?? "").Split(','))
        {
            int n;
            if (int.TryParse(id.Trim(), out n))
            {
                ids.Add(n.ToString());
            }
        }
        string Sql = "select * from jxc_account where account_Id in (" + string.Join(",", ids.ToArray()) + ")";
        xfye(Sql, "Action=js");
    }


    public void xfye(string Sql, string pps)
    {
        SQL_Data datasql = new SQL_Data();
        DataTable dt = datasql.ReadTable(Sql);
        var dr = datasql.ReadRow("select * from jxc_Config");
        string Config = dr["WEB_Config"].ToString();
        // The config value is split on '‖'. The footer reads segments 0, 3, 6 and 9, so it needs
        // at least ten segments.
        string[] ConfigArray = Config.Split('‖');

        /*打印内容*/
        string TableShow = "";
        TableShow += "<table align=\"center\" style=\"font-size:16px\"><tr><td><table width=900 align=\"center\"><tr><td style=\"text-align: center\">";
        TableShow += "<input   type=button   value=\"销售服务单\"   onclick=\"window.print();\"  style=\"height: 42px; width: 191px ; font-size:22px\"></td></tr></table>";
        // Buyer company and contact come from the first returned row only. The slip date is the
        // current server time.
        TableShow += "<table width=900 ><tr><td align=\"left\">购货单位：" + HttpUtility.HtmlEncode(dt.Rows[0]["cs_company"].ToString()) + "&nbsp; &nbsp; &nbsp; &nbsp; 联系人：" + HttpUtility.HtmlEncode(dt.Rows[0]["cs_name"].ToString()) + "&nbsp; &nbsp; &nbsp; &nbsp; 制单日期：" + DateTime.Now.ToString() + "&nbsp; &nbsp; &nbsp; &nbsp;</td></tr></table>";

        /*显示表头*/
        int REnum = dt.Rows.Count;
        // Running total of account_price over all rows. It feeds the total line.
        decimal REZ = 0;
        TableShow += "<table width=900  border=\"1\" cellspacing=\"0\"><tr><td width=100>序号</td><td width=100>日期</td><td width=300 >物品名称摘要</td><td width=100 >单价</td><td width=100 >数量</td><td width=100 >单位</td><td width=100 >小计</td><td width=200 >备注</td></tr>";

        /*内容*/
        int ii = 0;
        for (int R = 0; R < REnum; R++)
        {
            DataRow drR = dt.Rows[R];
            ii += 1;
            // The date column is parsed from its string form and shown in short date format.
            TableShow += "<tr><td width=100>" + ii + "</td><td width=100>" + Convert.ToDateTime(drR["account_data"].ToString()).ToShortDateString() + "</td><td width=300>" + HttpUtility.HtmlEncode(drR["account_name"].ToString()) + "</td><td width=100 >" + HttpUtility.HtmlEncode(drR["account_danjia"].ToString()) + "元</td><td width=100 >" + HttpUtility.HtmlEncode(drR["account_shuliang"].ToString()) + "</td><td width=100 >" + HttpUtility.HtmlEncode(drR["account_danwei"].ToString()) + "</td><td width=100 >" + HttpUtility.HtmlEncode(drR["account_price"].ToString()) + "元</td><td width=200>&nbsp;</td></tr>";
            REZ += Convert.ToDecimal(drR["account_price"]);
        }
        // Pads the table to at least five rows. Two items add three blank rows; seven items add
        // none.
        for (int R = REnum; R < 5; R++)
        {
            TableShow += "<tr><td width=100></td><td width=100></td><td width=300 ></td><td width=100 ></td><td width=100 ></td><td width=100 ></td><td width=100 ></td><td width=200>&nbsp;</td></tr>";
        }
        //合计
        PriceChange PC = new PriceChange();
        // The same total feeds both the capital-numeral text and the figure beside it, so the two
        // always agree.
        TableShow += "<tr><td colspan=\"6\" align=\"left\" width=600>商品总价大写：" + PC.PCget(REZ.ToString()) + "</td><td width=100 >" + REZ + "元</td><td width=200 >&nbsp;</td></tr></table>";



        // The seller name, slip maker, address and phone are taken from the config segments by
        // position.
        TableShow += "<table cellSpacing=1 cellPadding=1 width=900 align=\"left\"><tr><td align=\"left\" >销货单位：" + HttpUtility.HtmlEncode(ConfigArray[0]) + "&nbsp; &nbsp; &nbsp; &nbsp;制单人：" + HttpUtility.HtmlEncode(ConfigArray[9]) + "<br />联系地址：" + HttpUtility.HtmlEncode(ConfigArray[3]) + "&nbsp; &nbsp; &nbsp; &nbsp; 联系电话：" + HttpUtility.HtmlEncode(ConfigArray[6]) + "</td><td align=\"left\"  rowspan=\"2\" width=300> &nbsp; &nbsp;&nbsp; &nbsp;收货单位签名：</td></tr>";
        TableShow += "</table>";
        /*显示 打印内容*/
        Response.Write(TableShow);
        // Opens the print dialog as soon as the page loads. The button above lets the user print
        // again.
        Response.Write("<script language=\"Javascript\">window.print();</script>");

    }



}
