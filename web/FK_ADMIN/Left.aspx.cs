/*
 * Renders the admin navigation pane. It first checks that Cookie.YongHu returns a non-empty value,
 * then fills a table of section titles and link strings. Each section becomes a collapsible block
 * of list items, and the whole HTML page is written straight into the response without any page
 * markup.
 */
using System;
using System.Web.UI;

public class Admin_Left : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Cookie cok = new Cookie();
        string CaiDan;
        // An empty value sends the browser to the login page, and Response.Redirect with one
        // argument also ends the response, so no menu is built.
        if (cok.YongHu() == "") {
            Response.Redirect("~/FK_ADMIN/Login.aspx");
          }
        // Only rows 1 to 4 are used, with column 1 holding the title and column 2 the links; row 0
        // stays empty.
        String[,] Menus = new String[24, 24];//存放菜单

        //加入头部
        Menus[1, 1] = "记帐配置"; Menus[1, 2] = "<A HREF=Web/Z_Config.aspx target=main>企业信息配置</A> ‖ <A HREF=Web/A_Pass.aspx target=main>管理员密码修改</A> ‖ <A HREF=Web/A_sever_list.aspx target=main>服务商管理</A>|<A HREF=Web/A_sever.aspx?Action=Add target=main>添加</A>‖<A HREF=Web/A_client_list.aspx target=main>客户管理</A>|<A HREF=Web/A_client.aspx?Action=Add target=main>添加</A>‖<A HREF=Web/A_income_list.aspx target=main>收支方式</A>|<A HREF=Web/A_income.aspx?Action=Add target=main>添加</A>";

        Menus[2, 1] = "记帐管理"; Menus[2, 2] = "<A HREF=Web/A_accout_list.aspx target=main>记帐列表</A>|<A HREF=Web/A_account.aspx?Action=Add target=main>记帐登记</A>";

        Menus[3, 1] = "结账管理"; Menus[3, 2] = "<A HREF=Web/B_accouts_list.aspx target=main>打印帐单</A>‖<A HREF=Web/B_accout_list.aspx target=main>客户结算</A>|<A HREF=Web/B_account_list.aspx target=main>采购结算</A>";

        Menus[4, 1] = "统计管理"; Menus[4, 2] = "<A HREF=Web/C_count_list.aspx target=main>资金统计</A>";
        CaiDan = "";
        // The upper bound must match the filled rows, because an unfilled row's column 2 is null
        // and calling ToString on it would throw.
        for (int j = 1; j <= 4; j++)
        {
            //输出菜单头
            CaiDan = CaiDan + "\r\n<div Class=CaiDan><div Class=menu_title  id=imgmenu" + (j) + "  onclick=showsubmenu(" + (j) + ") onmouseout=this.className='menu_title'; STYLE=cursor:hand >" + Menus[j, 1] + "</div>";
            // 输出菜单项列表头
            CaiDan = CaiDan + "<div Class=menu_list STYLE=WIDTH: 158px id=submenu" + j + " STYLE=display:none><ul>";
            //输出菜单项
            foreach (string item in Menus[j, 2].ToString().Split('‖'))
            {
                CaiDan = CaiDan + "<li>" + item + "</li>";
            }
            //输出菜单列表结束
            CaiDan += "</ul></DIV></DIV>";
        }
        CaiDan += "\r\n";



        string Html = "";
        {
            //输出菜单框架
            Html = Html + "<html>\r\n<title></title>\r\n<head>\r\n<meta http-equiv=Content-Type content=text/html; charset=gb2312>\r\n<link href=\"../Skin/Grass.css\" rel=stylesheet>\r\n</head>\r\n<body bgcolor=#799ae1 leftmargin=0 marginwidth=0 oncontextmenu=self.event.returnValue=false id=zoom>\r\n<TABLE WIDTH=100%  BORDER=0 CELLPADDING=0 CELLSPACING=0><TR><TD HEIGHT=5></TD></TR></TABLE>\r\n<TABLE CELLPADDING=0 CELLSPACING=0 WIDTH=158 ALIGN=center>\r\n<TR>\r\n<TD STYLE=display:>\r\n<DIV CLASS=denglu_title>\r\n<A HREF=Admin.aspx target=main>返回管理首页</A> | <A HREF=Login.aspx?Action=Logout target=main>退出</A>\r\n<DIV CLASS=denglu_TiShi>\r\n<br>账\u3000号：" + cok.YongHu() + "<br>管理组：管理员</DIV>\r\n</DIV>\r\n</TD></TR>\r\n<TR><TD>" + CaiDan + "</TD></TR>\r\n</TABLE>\r\n<div Style='text-align :left'><ul Style='list-style:none;'><li Style='text-align :left'>版权所有：DORTERA</li><li Style='text-align :left'>设计制作：DORTERA</li><li Style='text-align :left'>技术支持：<a href='http://www.dortera.com' target=_blank>DORTERA</a></ul></li></DIV></TD></TR></TABLE><Br></body>\r\n</html>\r\n";
            Response.Write(Html);
            Html = null;
        }
    }

    public Admin_Left()
    {
    }
}
