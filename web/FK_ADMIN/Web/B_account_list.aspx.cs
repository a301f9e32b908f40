using System;
using System.Data;
using System.Web.UI.WebControls;

/// <summary>
/// 采购结算: settles supplier entries as web_B_accout_list settles client entries. Settling, the
/// lists of entries and the radio filters are the base page's; only the company and name lists
/// come from jxc_sever.
/// </summary>
public class web_B_account_list : web_B_accout_list
{
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        if (!Page.IsPostBack)
        {
            cs_company.Items.Clear();
            cs_company.Items.Add(new ListItem("无", "0"));
            foreach (DataRow dr in new SQL_Data().ReadTable("select * from jxc_sever order by Sever_ID").Rows)
            {
                cs_company.Items.Add(new ListItem(dr["Sever_company"].ToString(), dr["Sever_ID"].ToString()));
            }
        }
    }

    protected void sever_company_SelectedIndexChanged(object sender, EventArgs e)
    {
        cs_name.Items.Clear();
        cs_name.Items.Add(new ListItem("无", "0"));
        foreach (DataRow dr in new SQL_Data().ReadTable("select * from jxc_sever order by Sever_ID").Rows)
        {
            // The company is matched on its text, as the base page matches clients.
            if (dr["Sever_company"].ToString() == cs_company.SelectedItem.Text)
            {
                cs_name.Items.Add(new ListItem(dr["Sever_name"].ToString(), dr["Sever_ID"].ToString()));
            }
        }
    }
}
