/*
 * Shows one client's account records as a paged table with a grand total, after redirecting to the
 * login page when the cookie helper returns an empty user. On first load the company list is
 * filled from jxc_client, and picking a company refills the name list. The button and both radio
 * buttons build a query from the two chosen texts and pass it to Ye. Ye renders the table and
 * saves the query in the session under the page's path, so a later GET with a page value reruns it
 * from Page_Load. A postback that carries checked Id boxes goes to B_Print.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.OleDb;


public class web_B_accouts_list : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
	/// <summary>
	/// Builds the result table for Sql and adds it to FK_HTML. The table has a 12-column header
	/// row, at most 60 data rows for the zero-based page taken from the query string, and a closing
	/// row with the grand total and pager. The whole result is read on every call, and only the
	/// slice for the page is rendered.
	/// </summary>
	public void Ye(string Sql,string pps)
	{
        System.Web.UI.HtmlControls.HtmlTable table = new System.Web.UI.HtmlControls.HtmlTable(); 
        table.Width="100%";
        HtmlTableRow row = new HtmlTableRow();

		HtmlTableCell cell = new HtmlTableCell();
		cell.Height="23";
		cell.Width="6% ";
		cell.InnerHtml="收支id";
		row.Controls.Add(cell);
		cell = new HtmlTableCell();
		cell.InnerHtml="收支名称";
		row.Controls.Add(cell);
		cell = new HtmlTableCell();
		cell.InnerHtml="客服/服务商";
		row.Controls.Add(cell);
		cell = new HtmlTableCell();
		cell.InnerHtml="单位名称";
		row.Controls.Add(cell);
		cell = new HtmlTableCell();
		cell.InnerHtml="帐户/称呼";
		row.Controls.Add(cell);
		cell = new HtmlTableCell();
		cell.InnerHtml="描述";
		row.Controls.Add(cell);
		cell = new HtmlTableCell();
		cell.InnerHtml="单价";
		row.Controls.Add(cell);
		cell = new HtmlTableCell();
		cell.InnerHtml="数量";
		row.Controls.Add(cell);
		cell = new HtmlTableCell();
		cell.InnerHtml="小计";
		row.Controls.Add(cell);		
		cell = new HtmlTableCell();
		cell.InnerHtml="记帐时间";
		row.Controls.Add(cell);
		cell = new HtmlTableCell();
		cell.InnerHtml="结算时间";
		row.Controls.Add(cell);
		cell = new HtmlTableCell();
		cell.InnerHtml="状态";
		row.Cells.Add(cell);		
		table.Rows.Add(row);
 
 
        SQL_Data datanet = new SQL_Data();
        Cycle cyc = new Cycle();
		DataTable dataTable = datanet.ReadTable(Sql);
		// The query is saved before paging because a pager link is a plain GET without the
		// dropdown choices, so Page_Load can only rerun the query from here.
		Session[Request.Path] = Sql;

		// The page stays 0 unless the page value passes IsNumber. Convert.ToInt16 throws
		// OverflowException for values above 32767.
		int page=0;
        if ((Request.QueryString["page"] != null) && cyc.IsNumber(Request.QueryString["page"])) 
        {
		    page=System.Convert.ToInt16(Request.QueryString["page"]);
	    }
		int NumPage=dataTable.Rows.Count;             
		// The pager links point back at this page, which shows the next page of the list it keeps
		// in the session; pps is always empty in the calls shown.
		string pager=cyc.Page_FY(NumPage,60,page,"B_accouts_list.aspx?"+pps);  

		decimal total=0;
		
		for(int i=0;i<60;i++)
		{       
			// Indexes are zero-based: page 2 covers rows 120 to 179. The loop stops at the last
			// row, so a page past the end shows no data rows but still shows the total.
			int index=page*60+i;
			
			if(index>=NumPage)
			{
				break;
			}
			
			DataRow dataRow = dataTable.Rows[index];				

				row = new HtmlTableRow();
				row.Attributes[ "class" ] = "list_tdD";
				
				cell = new HtmlTableCell();
				// The checkbox named Id carries the record id. Checked boxes post back, and
				// Page_Load sends their ids to the print page.
				cell.InnerHtml=HttpUtility.HtmlEncode(dataRow["account_Id"].ToString())+"<INPUT TYPE=checkbox  NAME=Id VALUE=\""+HttpUtility.HtmlEncode(dataRow["account_Id"].ToString())+"\">";
				row.Controls.Add(cell);
				
				cell = new HtmlTableCell();
				cell.InnerHtml=HttpUtility.HtmlEncode(dataRow["account_income_pay_name"].ToString());
				row.Controls.Add(cell);
				
				cell = new HtmlTableCell();
				cell.InnerHtml=HttpUtility.HtmlEncode(dataRow["cs_s"].ToString());				
				row.Controls.Add(cell);				

				cell = new HtmlTableCell();
				cell.InnerHtml=HttpUtility.HtmlEncode(dataRow["cs_company"].ToString());				
				row.Controls.Add(cell);

				cell = new HtmlTableCell();
				cell.InnerHtml=HttpUtility.HtmlEncode(dataRow["cs_name"].ToString());				
				row.Controls.Add(cell);

				cell = new HtmlTableCell();
				cell.InnerHtml=HttpUtility.HtmlEncode(dataRow["account_name"].ToString());	
				row.Controls.Add(cell);
				
				cell = new HtmlTableCell();
				cell.InnerHtml=HttpUtility.HtmlEncode(dataRow["account_danjia"].ToString());	
				row.Controls.Add(cell);

				cell = new HtmlTableCell();
				cell.InnerHtml=HttpUtility.HtmlEncode(dataRow["account_shuliang"].ToString());								
				row.Controls.Add(cell);
				
				cell = new HtmlTableCell();
				cell.InnerHtml=HttpUtility.HtmlEncode(dataRow["account_price"].ToString());
				row.Controls.Add(cell);
				
				cell = new HtmlTableCell();
				cell.InnerHtml=HttpUtility.HtmlEncode(dataRow["account_data"].ToString());	
				row.Controls.Add(cell);

				cell = new HtmlTableCell();
				cell.InnerHtml=HttpUtility.HtmlEncode(dataRow["account_balance_data"].ToString());	
				row.Controls.Add(cell);

				// Status 0 shows as unsettled in green, and 1 as settled and 3 as voided in red.
				// Any other value leaves the cell empty.
				string cs="";
                if (dataRow["account_status"].ToString() == "0")
				{ cs="<FONT COLOR=006600>未结算</FONT>";}
				else if (dataRow["account_status"].ToString() == "1")
				{ cs="<FONT COLOR=ff0000>己结算</FONT>";}
                else if (dataRow["account_status"].ToString() == "3")
                { cs = "<FONT COLOR=ff0000>己作废</FONT>"; }

				cell = new HtmlTableCell();
				cell.InnerHtml=cs;
				row.Controls.Add(cell);
				table.Rows.Add(row);				
		 }
		// The grand total adds up every record of the result, not only this page's.
		foreach (DataRow dataRow in dataTable.Rows)
		{
			// A DBNull price makes Convert.ToDecimal throw, so every record in the result needs a
			// price.
			total=total + System.Convert.ToDecimal(dataRow["account_price"]);
		}
		 
		// The closing row spans 1 + 1 + 10 = 12 columns, matching the header and data rows.
		row = new HtmlTableRow();
		row.Attributes[ "class" ] = "list_tdD";
		
		cell = new HtmlTableCell();
		cell.InnerHtml="总计";
		row.Controls.Add(cell);
		cell = new HtmlTableCell();
		cell.InnerHtml=total+"元";
		row.Controls.Add(cell);
		cell = new HtmlTableCell();
		cell.InnerHtml=pager;
		cell.Height="30";
		cell.ColSpan=10;
		row.Cells.Add(cell);
		table.Rows.Add(row);			 
		FK_HTML.Controls.Add(table);
	}

	
	/// <summary>
	/// Fills cs_company with a leading 无 item (value 0), then one item per jxc_client row, valued
	/// by client_ID and shown by client_company. A company shared by several clients therefore
	/// appears more than once. The same 无 item is also added to cs_name, which is not cleared here.
	/// </summary>
	private void list_typelist1()
	{    
		SQL_Data datanet = new SQL_Data();      
		DataTable dataTable = datanet.ReadTable("select * from jxc_client  order by client_ID");                                                       

			cs_company.Items.Clear();
			ListItem item = new ListItem();
			item.Value="0";
			item.Text="无";			
			cs_company.Items.Add(item);		

			cs_name.Items.Add(item);			

		for(int i=1;i<dataTable.Rows.Count+1;i++)
		{
			item = new ListItem();
			DataRow dataRow = dataTable.Rows[i - 1];				
				item.Value=dataRow["client_ID"].ToString();
				item.Text=dataRow["client_company"].ToString();				
			cs_company.Items.Add(item);
		}		
	}

    /// <summary>
    /// Doubles each single quote so the text can sit inside a quoted SQL literal. Null gives an
    /// empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }


    /// <summary>
    /// Refills cs_name with the clients whose client_company equals the chosen item's text, shown
    /// by client_name. The match is on the text, not on the selected client_ID.
    /// </summary>
    protected void cs_company_SelectedIndexChanged(object sender, EventArgs e)
    {

        SQL_Data datanet = new SQL_Data();
        DataTable dataTable = datanet.ReadTable("select * from jxc_client  where client_company='" + SqlText(cs_company.SelectedItem.Text) + "' order by client_ID");

        cs_name.Items.Clear();
        ListItem item = new ListItem();       
        // "无" comes first, as on the first load, so the list is never left empty.
        item.Value = "0";
        item.Text = "无";
        cs_name.Items.Add(item);

        // The loop runs from 1 and reads row i - 1, so it covers every row. With no matches only 无
        // remains.
        for (int i = 1; i < dataTable.Rows.Count + 1; i++)
        {
            item = new ListItem();
            DataRow dataRow = dataTable.Rows[i - 1];
            item.Value = dataRow["client_ID"].ToString();
            item.Text = dataRow["client_name"].ToString();
            cs_name.Items.Add(item);
        }
    }



    /// <summary>
    /// Lists every record of the chosen client, newest id first.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
         
        // The guard stops only when both lists show 无. Otherwise both texts go into the query, so
        // a 无 left in one list is matched literally.
        if (cs_company.SelectedItem.Text == "无" && cs_name.SelectedItem.Text == "无")
        {
            Response.Write("<script language='javascript'>alert('请先选择客户');</script>");
            return;                
        }         
    
        string cs1; 
        cs1 = "Select * from jxc_account where cs_company='" + SqlText(cs_company.SelectedItem.Text) + "' and cs_name='" + SqlText(cs_name.SelectedItem.Text) + "' order by account_Id desc";
        Ye(cs1, "");        
    }   


    protected DefaultProfile Profile
    {
        get { return ((DefaultProfile)(this.Context.Profile)); }
    }
    /// <summary>
    /// Runs before the control event handlers of each request, so its redirects come first.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Cookie cookies = new Cookie();
        if (cookies.YongHu() == "")
        { 
            Response.Redirect("~/FK_ADMIN/Login.aspx"); 
        }
        if (!this.Page.IsPostBack)
        {           
            // The company list is rebuilt only on the first load. On postbacks it keeps the items
            // restored by the control.
            list_typelist1();
            // A pager link shows another page of the list this page showed last.
            if (Request.QueryString["page"] != null && Session[Request.Path] != null)
            {
                Ye(Session[Request.Path].ToString(), "");
            }
        }

        // With several boxes checked, Request.Form joins the values with commas, so printid can
        // hold a list of ids. The redirect ends the request, so the clicked control's handler does
        // not run.
        if (Request.Form["Id"] != null)
        {
            Response.Redirect("B_Print.aspx?printid=" + Request.Form["Id"]);
        }
    }

    protected global::System.Web.UI.WebControls.DropDownList cs_company;

    protected global::System.Web.UI.WebControls.DropDownList cs_name;

    protected global::System.Web.UI.WebControls.Button Button1;

    protected global::System.Web.UI.WebControls.RadioButton RadioButton1;

    protected global::System.Web.UI.WebControls.RadioButton RadioButton2;

    /// <summary>
    /// Cell that receives the table Ye builds.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlTableCell FK_HTML;

    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

    protected global::System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    protected void RadioButton1_CheckedChanged(object sender, EventArgs e)
    {
        select0();
    }

    /// <summary>
    /// Same guard and query as Button1_Click with account_status=0 added, so only unsettled records
    /// are listed.
    /// </summary>
    public void select0()
    {
        if (cs_company.SelectedItem.Text == "无" && cs_name.SelectedItem.Text == "无")
        {
            Response.Write("<script language='javascript'>alert('请先选择客户');</script>");
            return;
        }
        string cs1;
        cs1 = "Select * from jxc_account where cs_company='" + SqlText(cs_company.SelectedItem.Text) + "' and cs_name='" + SqlText(cs_name.SelectedItem.Text) + "' and account_status=0 order by account_Id desc";
        Ye(cs1, "");

    }
    protected void RadioButton2_CheckedChanged(object sender, EventArgs e)
    {
        select1();
    
    }

    /// <summary>
    /// Same guard and query as Button1_Click with account_status=1 added, so only settled records
    /// are listed.
    /// </summary>
    public void select1()
    { 
        if (cs_company.SelectedItem.Text == "无" && cs_name.SelectedItem.Text == "无")
        {
            Response.Write("<script language='javascript'>alert('请先选择客户');</script>");
            return;
        }
        string cs1;
        cs1 = "Select * from jxc_account where cs_company='" + SqlText(cs_company.SelectedItem.Text) + "' and cs_name='" + SqlText(cs_name.SelectedItem.Text) + "' and account_status=1 order by account_Id desc";
        Ye(cs1, "");
    }
}
