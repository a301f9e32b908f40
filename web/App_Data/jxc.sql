-- The site's database: `sqlite3 App_Data/jxc.db < App_Data/jxc.sql` (the start and test commands do it).
CREATE TABLE jxc_config (ID INTEGER PRIMARY KEY AUTOINCREMENT, WEB_Admin TEXT, WEB_Password TEXT, WEB_Config TEXT);
CREATE TABLE JXC_SHOP_CLASS (Class_ID INTEGER PRIMARY KEY AUTOINCREMENT, Class_MingCheng TEXT, Class_Url TEXT, Class_JiChengID INTEGER, Class_Quanxin INTEGER, Class_PaiXu INTEGER);
CREATE TABLE jxc_income_pay (income_id INTEGER PRIMARY KEY AUTOINCREMENT, income_pay TEXT, income_pay_name TEXT, income_pay_text TEXT);
CREATE TABLE jxc_client (client_ID INTEGER PRIMARY KEY AUTOINCREMENT, client_name TEXT, client_company TEXT, client_weburl TEXT, client_address TEXT, client_zipcode TEXT, client_email TEXT, client_telephone TEXT, client_portraiture TEXT, client_dutyparagraph TEXT);
CREATE TABLE jxc_sever (Sever_ID INTEGER PRIMARY KEY AUTOINCREMENT, Sever_name TEXT, Sever_company TEXT, Sever_weburl TEXT, Sever_address TEXT, Sever_zipcode TEXT, Sever_email TEXT, Sever_telephone TEXT, Sever_portraiture TEXT, Sever_dutyparagraph TEXT);
CREATE TABLE jxc_account (account_Id INTEGER PRIMARY KEY AUTOINCREMENT, account_name TEXT, account_income_pay TEXT, account_income_pay_name TEXT, cs_s TEXT, cs_company TEXT, cs_name TEXT, account_danjia TEXT, account_shuliang TEXT, account_danwei TEXT, account_price CURRENCY, account_data DATETIME, account_balance_data TEXT, account_status INTEGER DEFAULT 0);
-- admin / admin; the password is stored as its MD5, as A_Pass stores it. WEB_Config holds ten fields joined by ‖.
INSERT INTO jxc_config (WEB_Admin, WEB_Password, WEB_Config) VALUES ('admin', '21232f297a57a5a743894a0e4a801fc3', '我的公司‖http://localhost:8080/‖‖‖‖‖‖‖‖admin');
