/*
 * Drives one page that lists and edits rows mapped into the UID02180AE entity, whose fields
 * include names, a URL, start and due dates and times, a schedule class with twelve check boxes
 * and a day number, remarks, a status and a user. OnInit has to run first. It reads page state
 * from _STATUS_DATA, opens the shared StreamContext Trans, and builds the panels, the lookup box,
 * the input form with its option lists, extra fields loaded through ZZCDF, permission-gated
 * captions and the paged grid, then attaches them all to one Window. setValue copies control texts
 * into the entity with type conversion, and getValue copies the entity back into the controls.
 * Render builds the toolbar, shows or hides the schedule check boxes according to START_CLASS,
 * turns the lookup into a grid filter, stores the view codes back into _STATUS_DATA and writes the
 * whole window to the HtmlTextWriter.
 */
using System;



using System.Web;

using MDS = Dot.StreamObject;

using Ixlelin.Framework;

using Ixlelin.Framework.Data;

using Ixlelin.Framework.Util;

using Ixlelin.Framework.UI;

using Ixlelin.Framework.Business;



namespace Ixlelin.UserPanel

{
	/// <summary>

	/// UID02180AV 的摘要描述。

	/// </summary>

	public class UID02180AV

	{

		

		////////////////////////////////////////////////////////////////////////////////

		/// Definitions

		////////////////////////////////////////////////////////////////////////////////

		private const string ZFILE_NAME = "UID02180AV";


		/// <summary>
		/// Passed to the grid panel as ZZMUKI_EDITION in OnInit; no other code here reads it.
		/// </summary>
		private const string IXLELIN_EDITION = "MIN";


		/// <summary>
		/// Stays null until OnInit builds it. Every fixed field, each extra ZZCDF field and the
		/// permission-gated captions are attached to it before it is added to oWindow.
		/// </summary>
		private XForm oXForm;/// 輸入表格

		/// <summary>
		/// Created in OnInit from DbName and handed to the converter, permissions, tab, lookup,
		/// option lists, dependencies, extra fields, window, toolbar, buttons and grid. Render and
		/// those helpers therefore depend on OnInit having run first.
		/// </summary>
		private MDS.StreamContext Trans  ;/// DB 連線



		/// 網頁主面板物件

		private WebPanels objWebPanels = new WebPanels();

		private XEventArgs objXEventArgs = new XEventArgs();


		/// 功能權限

		private ZZDocsPermission	_DocsPermission    = new ZZDocsPermission();


	
		/// 此頁的執行狀態值

		private XStatus _STATUS_DATA   = new XStatus();


		/// 查詢條件輸入框

		private WebLookup _WebLookup    = new WebLookup();

		/// 查詢條件下拉選單

		private WebOption _WebOption    = new WebOption();		

		/// 視窗

		private Window oWindow = new Window();


		/// 工具列按鈕群

		private WebBTNS  objWebBTNS  = new WebBTNS();

		/// 列表選單

		private WebCellsPanel  _WebCellsPanel = new WebCellsPanel(); 


		/// <summary>
		/// These captions show security and audit values. getValue fills their Text from the
		/// entity, but OnInit attaches them to the form only when the user passes the SECURITY_CODE
		/// access check.
		/// </summary>
		private WebCaption objZNREQTBM_USECURITY_CODE1 = new WebCaption();/// 部門代碼

		private WebCaption objZNREQTBM_USECURITY_CODE2 = new WebCaption();/// 角色代碼

		private WebCaption objZNREQTBM_USECURITY_CODE3 = new WebCaption();/// 授權單位代碼

		private WebCaption objZNREQTBM_USECURITY_CODE4 = new WebCaption();/// 使用人代碼

		private WebCaption objZNREQTBM_USECURITY_CODE5 = new WebCaption();/// 代理人代碼

		private WebCaption objZNREQTBM_USECURITY_CODE6 = new WebCaption();/// 其他持有人代碼

		private WebCaption objZNREQTBM_UZADD_DATE = new WebCaption();/// 建檔日期

		private WebCaption objZNREQTBM_UZADD_USER = new WebCaption();/// 建檔人代碼

		private WebCaption objZNREQTBM_UZCHG_DATE = new WebCaption();/// 更新日期

		private WebCaption objZNREQTBM_UZCHG_USER = new WebCaption();/// 更新人代碼

		private WebCaption objZNREQTBM_USECURITY_RIGHT = new WebCaption();/// 使用權限

		/// <summary>
		/// Unlike the other captions, getValue does not fill this one; Render sets its Text from
		/// ZZVIEW_STAGEU_CODE instead.
		/// </summary>
		private WebCaption objZNREQTBM_USTAGE_CODE = new WebCaption();/// 關卡代碼

		/// <summary>
		/// OnInit adds this box with STATUS_CODE HIDDEN, and neither setValue nor getValue reads or
		/// writes it.
		/// </summary>
		private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();/// UXDIR 目錄

		/// <summary>
		/// OnInit fixes its Text to UID_CODE and attaches it through AuthObject whatever the
		/// permission check returns.
		/// </summary>
		private WebCaption objZNREQTBM_XUID_CODE = new WebCaption();/// 作業設計代碼

		


		
		/// <summary>
		/// Holds the controls built in OnInit, one for each row ZZCDF returns. They are also added
		/// to oXForm, but setValue and getValue do not copy them to or from the entity.
		/// </summary>
		private System.Collections.Generic.List<AComponent> _ZZCDFElect = new System.Collections.Generic.List<AComponent>();


			

		/// <summary>
		/// Public so a caller can add LogisticException entries. Render passes this same list
		/// object to oWindow just before the window renders.
		/// </summary>
		public System.Collections.Generic.List<MDS.LogisticException> Exceptions = new System.Collections.Generic.List<MDS.LogisticException>();


	





		#region 自訂變數

		private string _ATVT_CODE    = "";


		/// <summary>
		/// OnInit assigns the same value again before any use. It keys the captions, option lists,
		/// dependencies, tab, grid, form and toolbar.
		/// </summary>
		private string UID_CODE  = "UID02180A";


		private string _DbName = "";


		/// <summary>
		/// Backs the DATA_STATUS_CODE property only; the toolbar and buttons in Render take their
		/// status from the entity instead.
		/// </summary>
		private string _DATA_STATUS_CODE = "NONE";


		/// 語系代碼

		private string _LOGON_LANG    = "";


		/// <summary>
		/// Key of this connection's block in XLiveManagement. OnInit reads it from _STATUS_DATA and
		/// uses it to fetch LOGON_ID and, when the session language is empty, LOGON_LANG.
		/// </summary>
		private string _ZZLiveBlock = "";



		private string _ZZEventOpts = "";


		/// <summary>
		/// Read from _STATUS_DATA in OnInit and written back there in Render, so it is carried from
		/// request to request through that status object. Render also passes it to the window and
		/// the grid.
		/// </summary>
		private string _ZZVIEW_STATUS_CODE = ""; /// ADDNEW  UPDATE  COMMIT VIEW:預設

		/// <summary>
		/// Makes the same round trip as ZZVIEW_STATUS_CODE. Render also copies it into the stage
		/// caption, the panels, the PRINT button set, the window and the grid.
		/// </summary>
		private string _ZZVIEW_STAGEU_CODE = "";


		private string _ZZEventStatus = "";


		private string _ZZEventStage = "";


		/// <summary>
		/// The only one of the ZZEvent fields that Render passes on, to the grid panel; the others
		/// are only stored.
		/// </summary>
		private string _ZZEventArgs = "";


		/// <summary>
		/// Filled in OnInit from the live block's LOGON_ID and used as the user in the
		/// SECURITY_CODE access check.
		/// </summary>
		private string _ZZLOGON_ID = "";


		/// XConvert 轉換函數

		private XConvert _Convert    = new XConvert();


		/// 多語系標題物件

		private ZZCaptions _Captions = new ZZCaptions();

		/// <summary>
		/// Shared by setValue, getValue and Render. The Entity property can swap in another
		/// instance, and these methods then work on that one.
		/// </summary>
		private UID02180AE _UID02180AEntity = new UID02180AE();

		private WebTextBox objZNREQTBM_REQ_CODE = new WebTextBox(); /// 需求編號

		private WebTextBox objZNREQTBM_UID_CODE = new WebTextBox(); /// 作業代碼

		/// <summary>
		/// Attached to the UID_CODE text box in OnInit, with UGET_CODE UID_CODE and ACTIVE_FIELD
		/// ZUPRGHDM.UID_CODE.
		/// </summary>
		private WebBrowser objZNREQTBM_UID_CODEBrw = new WebBrowser();

		private WebTextBox objZNREQTBM_REQ_NAME01 = new WebTextBox(); /// 需求名稱一

		private WebTextBox objZNREQTBM_REQ_NAME02 = new WebTextBox(); /// 需求名稱二

		private WebTextBox objZNREQTBM_REQ_URL = new WebTextBox(); /// 需求URL

		private WebMemoBox objZNREQTBM_REQ_OPT = new WebMemoBox(); /// REQ 選項參數

		private WebDateBox objZNREQTBM_START_DATE = new WebDateBox(); /// 起始日期

		private WebTextBox objZNREQTBM_START_TIME = new WebTextBox(); /// 起始時間

		private WebDateBox objZNREQTBM_TASK_REQ_DATE = new WebDateBox(); /// 工作需求日

		private WebTextBox objZNREQTBM_TASK_REQ_TIME = new WebTextBox(); /// 工作需求時

		private WebOption objZNREQTBM_START_CLASS = new WebOption(); /// 需求選項類別

		/// <summary>
		/// setValue reads this integer with ToInt. Render gives it the lbl_Day caption for class M
		/// and hides it for classes N and E.
		/// </summary>
		private WebDigitBox objZNREQTBM_START_OPT13 = new WebDigitBox(); /// 月份日期

		/// <summary>
		/// OPT01 to OPT12 each hold one boolean. Render labels the first seven as weekdays when
		/// START_CLASS is W, labels all twelve as months when it is M, and hides all of them for
		/// any other class.
		/// </summary>
		private WebCheckBox objZNREQTBM_START_OPT01 = new WebCheckBox(); /// 星期一或一月

		private WebCheckBox objZNREQTBM_START_OPT02 = new WebCheckBox(); /// 星期二或二月

		private WebCheckBox objZNREQTBM_START_OPT03 = new WebCheckBox(); /// 星期三或三月

		private WebCheckBox objZNREQTBM_START_OPT04 = new WebCheckBox(); /// 星期四或四月

		private WebCheckBox objZNREQTBM_START_OPT05 = new WebCheckBox(); /// 星期五或五月

		private WebCheckBox objZNREQTBM_START_OPT06 = new WebCheckBox(); /// 星期六或六月

		private WebCheckBox objZNREQTBM_START_OPT07 = new WebCheckBox(); /// 星期日或七月

		private WebCheckBox objZNREQTBM_START_OPT08 = new WebCheckBox(); /// 八月

		private WebCheckBox objZNREQTBM_START_OPT09 = new WebCheckBox(); /// 九月

		private WebCheckBox objZNREQTBM_START_OPT10 = new WebCheckBox(); /// 十月

		private WebCheckBox objZNREQTBM_START_OPT11 = new WebCheckBox(); /// 十一月

		private WebCheckBox objZNREQTBM_START_OPT12 = new WebCheckBox(); /// 十二月

		/// <summary>
		/// Render hides this box unless START_CLASS is E; for E it becomes editable under the
		/// lbl_Expression caption.
		/// </summary>
		private WebMemoBox objZNREQTBM_START_OPT15 = new WebMemoBox(); /// START 選項參數 15
		private WebMemoBox objZNREQTBM_REQ_RMKS = new WebMemoBox(); /// 需求備註

		private WebCheckBox objZNREQTBM_START_BIT = new WebCheckBox(); /// 是否啟動

		private WebOption objZNREQTBM_REQ_STATUS = new WebOption(); /// 啟動狀態

		private WebTextBox objZNREQTBM_REQ_USER = new WebTextBox(); /// 需求人

		private WebBrowser objZNREQTBM_REQ_USERBrw = new WebBrowser();
		#endregion



		#region 類別建構元
		/// <summary>

		/// UID02180AV 的建構函數描述。

		/// </summary>

		public UID02180AV(){

		}



		#endregion



		#region

		/// <summary>
		/// Copies every editable control's Text into _UID02180AEntity through _Convert. The two
		/// date boxes use ToDateTime, START_OPT13 uses ToInt, the check boxes and START_BIT use
		/// ToBoolean, and the rest use ToString. Security and audit captions, extra ZZCDF fields
		/// and the hidden UXDIR box are not read.
		/// </summary>
		public void setValue()

		{

			_UID02180AEntity.REQ_CODE = _Convert.ToString(objZNREQTBM_REQ_CODE.Text);

			// Applies only when the IsPostBack status value is empty. In that case a non-empty
			// lnk_ZNREQTBM_REQ_CODE request value replaces the REQ_CODE just taken from the text
			// box. On a postback, or when the parameter is empty, the text box value stands.
			if (_STATUS_DATA["IsPostBack"] == "")

			{

				if (ZZGeneral.XRequest("lnk_ZNREQTBM_REQ_CODE") != "")

				{

					_UID02180AEntity.REQ_CODE = ZZGeneral.XRequest("lnk_ZNREQTBM_REQ_CODE");	

				}

			}	

			_UID02180AEntity.UID_CODE = _Convert.ToString(objZNREQTBM_UID_CODE.Text);

			_UID02180AEntity.REQ_NAME01 = _Convert.ToString(objZNREQTBM_REQ_NAME01.Text);

			_UID02180AEntity.REQ_NAME02 = _Convert.ToString(objZNREQTBM_REQ_NAME02.Text);

			_UID02180AEntity.REQ_URL = _Convert.ToString(objZNREQTBM_REQ_URL.Text);

			_UID02180AEntity.REQ_OPT = _Convert.ToString(objZNREQTBM_REQ_OPT.Text);

			_UID02180AEntity.START_DATE = _Convert.ToDateTime(objZNREQTBM_START_DATE.Text);

			_UID02180AEntity.START_TIME = _Convert.ToString(objZNREQTBM_START_TIME.Text);

			_UID02180AEntity.TASK_REQ_DATE = _Convert.ToDateTime(objZNREQTBM_TASK_REQ_DATE.Text);

			_UID02180AEntity.TASK_REQ_TIME = _Convert.ToString(objZNREQTBM_TASK_REQ_TIME.Text);

			_UID02180AEntity.START_CLASS = _Convert.ToString(objZNREQTBM_START_CLASS.Text);

			_UID02180AEntity.START_OPT13 = _Convert.ToInt(objZNREQTBM_START_OPT13.Text);

			// Check boxes expose their state as Text, which ToBoolean parses. getValue writes it
			// back with ToString, so the round trip depends on XConvert reading back the text it
			// writes.
			_UID02180AEntity.START_OPT01 = _Convert.ToBoolean(objZNREQTBM_START_OPT01.Text);

			_UID02180AEntity.START_OPT02 = _Convert.ToBoolean(objZNREQTBM_START_OPT02.Text);

			_UID02180AEntity.START_OPT03 = _Convert.ToBoolean(objZNREQTBM_START_OPT03.Text);

			_UID02180AEntity.START_OPT04 = _Convert.ToBoolean(objZNREQTBM_START_OPT04.Text);

			_UID02180AEntity.START_OPT05 = _Convert.ToBoolean(objZNREQTBM_START_OPT05.Text);

			_UID02180AEntity.START_OPT06 = _Convert.ToBoolean(objZNREQTBM_START_OPT06.Text);

			_UID02180AEntity.START_OPT07 = _Convert.ToBoolean(objZNREQTBM_START_OPT07.Text);

			_UID02180AEntity.START_OPT08 = _Convert.ToBoolean(objZNREQTBM_START_OPT08.Text);

			_UID02180AEntity.START_OPT09 = _Convert.ToBoolean(objZNREQTBM_START_OPT09.Text);

			_UID02180AEntity.START_OPT10 = _Convert.ToBoolean(objZNREQTBM_START_OPT10.Text);

			_UID02180AEntity.START_OPT11 = _Convert.ToBoolean(objZNREQTBM_START_OPT11.Text);

			_UID02180AEntity.START_OPT12 = _Convert.ToBoolean(objZNREQTBM_START_OPT12.Text);

			_UID02180AEntity.START_OPT15 = _Convert.ToString(objZNREQTBM_START_OPT15.Text);
			_UID02180AEntity.REQ_RMKS = _Convert.ToString(objZNREQTBM_REQ_RMKS.Text);

			_UID02180AEntity.START_BIT = _Convert.ToBoolean(objZNREQTBM_START_BIT.Text);

			_UID02180AEntity.REQ_STATUS = _Convert.ToString(objZNREQTBM_REQ_STATUS.Text);

			_UID02180AEntity.REQ_USER = _Convert.ToString(objZNREQTBM_REQ_USER.Text);

		}	



		/// <summary>

		/// 傳出值

		/// </summary>

		public void getValue()

		{

			// Also publishes the current REQ_CODE into the panels under UID02180A and XREQ_CODE.
			// These are the same objWebPanels that OnInit took from dbTab and that Render later
			// writes view_status and stage into.
			objWebPanels["UID02180A", "XREQ_CODE"] = _Convert.ToString(_UID02180AEntity.REQ_CODE); 

			objZNREQTBM_REQ_CODE.Text = _Convert.ToString(_UID02180AEntity.REQ_CODE);

			objZNREQTBM_UID_CODE.Text = _Convert.ToString(_UID02180AEntity.UID_CODE);

			objZNREQTBM_REQ_NAME01.Text = _Convert.ToString(_UID02180AEntity.REQ_NAME01);

			objZNREQTBM_REQ_NAME02.Text = _Convert.ToString(_UID02180AEntity.REQ_NAME02);

			objZNREQTBM_REQ_URL.Text = _Convert.ToString(_UID02180AEntity.REQ_URL);

			objZNREQTBM_REQ_OPT.Text = _Convert.ToString(_UID02180AEntity.REQ_OPT);

			// Dates go back through ToString, so the date box shows whatever text form XConvert
			// gives the entity's date.
			objZNREQTBM_START_DATE.Text = _Convert.ToString(_UID02180AEntity.START_DATE);

			objZNREQTBM_START_TIME.Text = _Convert.ToString(_UID02180AEntity.START_TIME);

			objZNREQTBM_TASK_REQ_DATE.Text = _Convert.ToString(_UID02180AEntity.TASK_REQ_DATE);

			objZNREQTBM_TASK_REQ_TIME.Text = _Convert.ToString(_UID02180AEntity.TASK_REQ_TIME);

			objZNREQTBM_START_CLASS.Text = _Convert.ToString(_UID02180AEntity.START_CLASS);

			objZNREQTBM_START_OPT13.Text = _Convert.ToString(_UID02180AEntity.START_OPT13);

			objZNREQTBM_START_OPT01.Text = _Convert.ToString(_UID02180AEntity.START_OPT01);

			objZNREQTBM_START_OPT02.Text = _Convert.ToString(_UID02180AEntity.START_OPT02);

			objZNREQTBM_START_OPT03.Text = _Convert.ToString(_UID02180AEntity.START_OPT03);

			objZNREQTBM_START_OPT04.Text = _Convert.ToString(_UID02180AEntity.START_OPT04);

			objZNREQTBM_START_OPT05.Text = _Convert.ToString(_UID02180AEntity.START_OPT05);

			objZNREQTBM_START_OPT06.Text = _Convert.ToString(_UID02180AEntity.START_OPT06);

			objZNREQTBM_START_OPT07.Text = _Convert.ToString(_UID02180AEntity.START_OPT07);

			objZNREQTBM_START_OPT08.Text = _Convert.ToString(_UID02180AEntity.START_OPT08);

			objZNREQTBM_START_OPT09.Text = _Convert.ToString(_UID02180AEntity.START_OPT09);

			objZNREQTBM_START_OPT10.Text = _Convert.ToString(_UID02180AEntity.START_OPT10);

			objZNREQTBM_START_OPT11.Text = _Convert.ToString(_UID02180AEntity.START_OPT11);

			objZNREQTBM_START_OPT12.Text = _Convert.ToString(_UID02180AEntity.START_OPT12);

			objZNREQTBM_START_OPT15.Text = _Convert.ToString(_UID02180AEntity.START_OPT15);
			objZNREQTBM_REQ_RMKS.Text = _Convert.ToString(_UID02180AEntity.REQ_RMKS);

			objZNREQTBM_START_BIT.Text = _Convert.ToString(_UID02180AEntity.START_BIT);

			objZNREQTBM_REQ_STATUS.Text = _Convert.ToString(_UID02180AEntity.REQ_STATUS);

			objZNREQTBM_REQ_USER.Text = _Convert.ToString(_UID02180AEntity.REQ_USER);

			// From here the security and audit values are assigned straight from the entity
			// without _Convert. USECURITY_RIGHT is turned into text by its own ToString.
			objZNREQTBM_USECURITY_CODE1.Text = _UID02180AEntity.USECURITY_CODE1;

			objZNREQTBM_USECURITY_CODE2.Text = _UID02180AEntity.USECURITY_CODE2;

			objZNREQTBM_USECURITY_CODE3.Text = _UID02180AEntity.USECURITY_CODE3;

			objZNREQTBM_USECURITY_CODE4.Text = _UID02180AEntity.USECURITY_CODE4;

			objZNREQTBM_USECURITY_CODE5.Text = _UID02180AEntity.USECURITY_CODE5;

			objZNREQTBM_USECURITY_CODE6.Text = _UID02180AEntity.USECURITY_CODE6;

			objZNREQTBM_USECURITY_RIGHT.Text = _UID02180AEntity.USECURITY_RIGHT.ToString(); 

			objZNREQTBM_UZADD_DATE.Text = _UID02180AEntity.UZADD_DATE;

			objZNREQTBM_UZADD_USER.Text = _UID02180AEntity.UZADD_USER;

			objZNREQTBM_UZCHG_DATE.Text = _UID02180AEntity.UZCHG_DATE;

			objZNREQTBM_UZCHG_USER.Text = _UID02180AEntity.UZCHG_USER;


		}


		#endregion



		#region 覆寫的方法



		/// <summary>

		/// 建置完成 Control 及載入頁面時會觸發此事件

		/// </summary>

		/// <param name="objHttpContext">HTTP 內容物件</param>

		public void OnInit(HttpContext objHttpContext)

		{
			// The steps below run in a fixed order: status data, then DbName and Trans, then
			// live-session values, then captions, then the form and grid. Each later step uses
			// values set by the earlier ones.
			UID_CODE = "UID02180A";


			// Overwrites any DbName a caller set, so after OnInit the database name is whatever
			// ZZGeneral.DbName() returns. Trans, captions, lookup, grid and window all take it
			// from here.
			DbName = ZZGeneral.DbName();


			/// 從 Session 中撈取語系代碼

			_STATUS_DATA.OnInit(objHttpContext);


			/// 初始化 Session

			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;  /// 此頁的作業代碼

			// The same query code QID02180A is given to the grid panel's USQL_CODE later in this
			// method.
			_STATUS_DATA["ZZUSQL_CODE"] = "QID02180A";  /// Tab 資料連結物件

           
			// These event and view codes come from the status object loaded just above, so they
			// must be read after _STATUS_DATA.OnInit. Values set through the properties before
			// OnInit are replaced here.
			ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
           
			ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
   
			LOGON_LANG  = _STATUS_DATA["LOGON_LANG"];			

			ZZEventStatus = _STATUS_DATA["ZZEventStatus"];			

			ZZEventStage  = _STATUS_DATA["ZZEventStage"];			

			ZZEventArgs   = _STATUS_DATA["ZZEventArgs"];			

			ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];			

			ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];			



            // Built only after DbName is known; every object below that takes Trans shares this
            // one context.
            Trans = new MDS.StreamContext(DbName); //連線字串
            
			MDS.ZZTrace.Debug(ZFILE_NAME, "...123456..." + "---" + ZZLiveBlock);          



			
			// DbName is set on the XLiveManagement instance before the live block is queried for
			// LOGON_ID.
			XLiveManagement LiveManagement = XLiveManagement.getInstance();
			LiveManagement.DbName = DbName;           
			ZZLOGON_ID = LiveManagement[ZZLiveBlock].getValue("LOGON_ID");
         			
			// The session language takes priority. Only when _STATUS_DATA gave an empty LOGON_LANG
			// is the live block's value used, and if both are empty it stays empty.
			if (LOGON_LANG == "")
			{
				LOGON_LANG = LiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
			}

	  
            // The converter gets the live block and Trans here, so the conversions in setValue and
            // getValue only have them once OnInit has run.
            _Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;


			
			// Replaces the field-initialised instance. LoadCaption runs further down, before the
			// first Caption lookup, which is the any-column option label.
			_Captions = new ZZCaptions();
			
			_Captions.DbName = DbName;



			#region 建置主面版物件
			_DocsPermission.Trans = Trans;


			// dbTab builds the page's panel set from UID_CODE and Trans. Its Panels replace
			// objWebPanels, so anything assigned through ZZPanels before OnInit is dropped.
			dbTab DbTab = new dbTab();

			DbTab.UID_CODE = UID_CODE;

			DbTab.Trans = Trans;

			DbTab.Create();

			objWebPanels = DbTab.Panels;

			oWindow.AddPanels(objWebPanels);

            oWindow.Trans = Trans;

			oWindow.ZZLiveBlock = ZZLiveBlock; /// 此連線使用者代碼

			oWindow.LOGON_LANG = LOGON_LANG;   /// 此連線使用者語系代碼



			#endregion





			#region 建置查詢物件
			ZZSetting ZZSetting = new ZZSetting();

			ZZSetting.Trans = Trans;

			_Captions.LoadCaption();

			_WebOption.Name = "Txt_Quick_Field";

			_WebOption.STATUS_CODE = "VIEW";	

			_WebOption.VIEW_STATUS_CODE = "VIEW";



			/// 加開查詢任意欄位條件   START

			bool bXZZLOOKUP_ANY_COLUMN = ZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN","YES");
			// When the ZZLOOKUP_ANY_COLUMN setting is true, an any-column entry is added ahead of
			// the per-column entries, and the dropdown's STATUS_CODE changes from VIEW to HIDDEN.
			if (bXZZLOOKUP_ANY_COLUMN)
			{
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN" , _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));

				_WebOption.STATUS_CODE = "HIDDEN";	

				_WebOption.VIEW_STAGEU_CODE = "HIDDEN";

			}
			/// 加開查詢任意欄位條件   END

			
          			
			_WebOption.Add("ZNREQTBM.REQ_CODE" , _Captions.Caption(UID_CODE, "lbl_REQ_CODE"));

			// Each entry pairs a ZNREQTBM column with its caption. The thirteen entries from
			// REQ_CODE through REQ_USER are listed again as XLFields in Render for the any-column
			// search.
			_WebOption.Add("ZNREQTBM.UID_CODE" , _Captions.Caption(UID_CODE, "lbl_UID_CODE"));

			_WebOption.Add("ZNREQTBM.REQ_NAME01" , _Captions.Caption(UID_CODE, "lbl_REQ_NAME01"));

			_WebOption.Add("ZNREQTBM.REQ_NAME02" , _Captions.Caption(UID_CODE, "lbl_REQ_NAME02"));

			_WebOption.Add("ZNREQTBM.REQ_URL" , _Captions.Caption(UID_CODE, "lbl_REQ_URL"));

			_WebOption.Add("ZNREQTBM.REQ_OPT" , _Captions.Caption(UID_CODE, "lbl_REQ_OPT"));

			_WebOption.Add("ZNREQTBM.START_TIME" , _Captions.Caption(UID_CODE, "lbl_START_TIME"));

			_WebOption.Add("ZNREQTBM.TASK_REQ_TIME" , _Captions.Caption(UID_CODE, "lbl_TASK_REQ_TIME"));

			_WebOption.Add("ZNREQTBM.START_CLASS" , _Captions.Caption(UID_CODE, "lbl_START_CLASS"));

			_WebOption.Add("ZNREQTBM.START_OPT15" , _Captions.Caption(UID_CODE, "lbl_START_OPT15"));
			_WebOption.Add("ZNREQTBM.REQ_RMKS" , _Captions.Caption(UID_CODE, "lbl_REQ_RMKS"));

			_WebOption.Add("ZNREQTBM.REQ_STATUS" , _Captions.Caption(UID_CODE, "lbl_REQ_STATUS"));

			_WebOption.Add("ZNREQTBM.REQ_USER" , _Captions.Caption(UID_CODE, "lbl_REQ_USER"));

			

			_WebLookup.UGET_CODE = "QDD02180A";  /// 查詢條件設定檔代碼	

			_WebLookup.Trans = Trans;

			_WebLookup.DbName = DbName;

			// The lookup shares _WebOption, so the column chosen in the dropdown and the text
			// typed in the lookup both reach Render, through _WebOption.Text and _WebLookup.Text.
			_WebLookup.XWebOption  = _WebOption;

			oWindow.AddLookUp(_WebLookup);

			

			#endregion



			/// 下拉清單選項用 

			XOption oXOption = new XOption();

			// One XOption serves both option lists. OPT_CODE is set and Process is run just before
			// each list is read: once for START_CLASS and once for REQ_STATUS.
			oXOption.UID_CODE = UID_CODE;

			oXOption.Trans = Trans;

			

			/// 本作業控制相依物件

			XDepend oXDepend = new XDepend();

			// Dependencies are processed only at the end of OnInit, after every field is on the
			// form.
			oXDepend.UID_CODE = UID_CODE;

			oXDepend.Trans = Trans;



			/// 自訂欄位

			ZZCDF ZZCDF = new ZZCDF();

			ZZCDF.UID_CODE = UID_CODE;

			ZZCDF.Trans = Trans;

			



			#region 宣告主檔輸入面版物件

			oXForm = new XForm();

			oXForm.UID_CODE = UID_CODE;



			oXForm.DbName = DbName;
			// Each fixed field is configured the same way and then added with AddObject. Name
			// follows Txt_ZNREQTBM_ plus the column name, and Caption comes from the UID02180A
			// caption set. STATUS_CODE is ADDNEW,UPDATE on most fields but empty on REQ_CODE,
			// TASK_REQ_DATE, TASK_REQ_TIME, REQ_STATUS and REQ_USER.
			objZNREQTBM_REQ_CODE.Name = "Txt_ZNREQTBM_REQ_CODE";
			objZNREQTBM_REQ_CODE.OnBlurEvents = "";
			objZNREQTBM_REQ_CODE.Length = 12;
			objZNREQTBM_REQ_CODE.Height = 0;
			objZNREQTBM_REQ_CODE.Decimal_Point = 0;
			objZNREQTBM_REQ_CODE.STATUS_CODE = "";
			objZNREQTBM_REQ_CODE.Compulsory = false;
			objZNREQTBM_REQ_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_REQ_CODE");
			objZNREQTBM_REQ_CODE.COLSPAN = 6;
			objZNREQTBM_REQ_CODE.ROWSPAN = 1;
			objZNREQTBM_REQ_CODE.Index = 100101;
			objZNREQTBM_REQ_CODE.NEW_LINE = true;
			objZNREQTBM_REQ_CODE.NEW_CELL = true;
			objZNREQTBM_REQ_CODE.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_REQ_CODE);
			objZNREQTBM_UID_CODE.Name = "Txt_ZNREQTBM_UID_CODE";
			objZNREQTBM_UID_CODE.OnBlurEvents = "";
			objZNREQTBM_UID_CODE.Length = 12;
			objZNREQTBM_UID_CODE.Height = 0;
			objZNREQTBM_UID_CODE.Decimal_Point = 0;
			objZNREQTBM_UID_CODE.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_UID_CODE.Compulsory = false;
			objZNREQTBM_UID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UID_CODE");
			objZNREQTBM_UID_CODE.COLSPAN = 6;
			objZNREQTBM_UID_CODE.ROWSPAN = 1;
			objZNREQTBM_UID_CODE.Index = 100201;
			objZNREQTBM_UID_CODE.NEW_LINE = true;
			objZNREQTBM_UID_CODE.NEW_CELL = true;
			objZNREQTBM_UID_CODE.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_UID_CODE);

			// The browser is linked after AddObject. The browser and the text box both use
			// UGET_CODE UID_CODE.
			objZNREQTBM_UID_CODE.Browser = objZNREQTBM_UID_CODEBrw;

			objZNREQTBM_UID_CODEBrw.UGET_CODE = "UID_CODE";

			objZNREQTBM_UID_CODEBrw.Data_Viewer = "";

			objZNREQTBM_UID_CODEBrw.ACTIVE_FIELD  = "ZUPRGHDM.UID_CODE";

			// Replaces the empty OnBlurEvents set a few lines up, so the final value is this
			// RefreshData call with the UID_CODE code and the field's own name.
			objZNREQTBM_UID_CODE.OnBlurEvents = "RefreshData('UID_CODE','XREF','Txt_ZNREQTBM_UID_CODE');";

			objZNREQTBM_UID_CODE.UGET_CODE = "UID_CODE";
			objZNREQTBM_REQ_NAME01.Name = "Txt_ZNREQTBM_REQ_NAME01";
			objZNREQTBM_REQ_NAME01.OnBlurEvents = "";
			objZNREQTBM_REQ_NAME01.Length = 40;
			objZNREQTBM_REQ_NAME01.Height = 0;
			objZNREQTBM_REQ_NAME01.Decimal_Point = 0;
			objZNREQTBM_REQ_NAME01.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_REQ_NAME01.Compulsory = false;
			objZNREQTBM_REQ_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_REQ_NAME01");
			objZNREQTBM_REQ_NAME01.COLSPAN = 6;
			objZNREQTBM_REQ_NAME01.ROWSPAN = 1;
			objZNREQTBM_REQ_NAME01.Index = 100301;
			objZNREQTBM_REQ_NAME01.NEW_LINE = true;
			objZNREQTBM_REQ_NAME01.NEW_CELL = true;
			objZNREQTBM_REQ_NAME01.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_REQ_NAME01);
			objZNREQTBM_REQ_NAME02.Name = "Txt_ZNREQTBM_REQ_NAME02";
			objZNREQTBM_REQ_NAME02.OnBlurEvents = "";
			objZNREQTBM_REQ_NAME02.Length = 40;
			objZNREQTBM_REQ_NAME02.Height = 0;
			objZNREQTBM_REQ_NAME02.Decimal_Point = 0;
			objZNREQTBM_REQ_NAME02.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_REQ_NAME02.Compulsory = false;
			objZNREQTBM_REQ_NAME02.Caption = _Captions.Caption(UID_CODE, "lbl_REQ_NAME02");
			objZNREQTBM_REQ_NAME02.COLSPAN = 6;
			objZNREQTBM_REQ_NAME02.ROWSPAN = 1;
			objZNREQTBM_REQ_NAME02.Index = 100401;
			objZNREQTBM_REQ_NAME02.NEW_LINE = true;
			objZNREQTBM_REQ_NAME02.NEW_CELL = true;
			objZNREQTBM_REQ_NAME02.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_REQ_NAME02);
			objZNREQTBM_REQ_URL.Name = "Txt_ZNREQTBM_REQ_URL";
			objZNREQTBM_REQ_URL.OnBlurEvents = "";
			objZNREQTBM_REQ_URL.Length = 50;
			objZNREQTBM_REQ_URL.Height = 0;
			objZNREQTBM_REQ_URL.Decimal_Point = 0;
			objZNREQTBM_REQ_URL.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_REQ_URL.Compulsory = false;
			objZNREQTBM_REQ_URL.Caption = _Captions.Caption(UID_CODE, "lbl_REQ_URL");
			objZNREQTBM_REQ_URL.COLSPAN = 6;
			objZNREQTBM_REQ_URL.ROWSPAN = 1;
			objZNREQTBM_REQ_URL.Index = 100501;
			objZNREQTBM_REQ_URL.NEW_LINE = true;
			objZNREQTBM_REQ_URL.NEW_CELL = true;
			objZNREQTBM_REQ_URL.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_REQ_URL);
			objZNREQTBM_REQ_OPT.Name = "Txt_ZNREQTBM_REQ_OPT";
			objZNREQTBM_REQ_OPT.OnBlurEvents = "";
			objZNREQTBM_REQ_OPT.Length = 60;
			objZNREQTBM_REQ_OPT.Height = 0;
			objZNREQTBM_REQ_OPT.Decimal_Point = 0;
			objZNREQTBM_REQ_OPT.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_REQ_OPT.Compulsory = false;
			objZNREQTBM_REQ_OPT.Caption = _Captions.Caption(UID_CODE, "lbl_REQ_OPT");
			objZNREQTBM_REQ_OPT.COLSPAN = 6;
			objZNREQTBM_REQ_OPT.ROWSPAN = 1;
			objZNREQTBM_REQ_OPT.Index = 100601;
			objZNREQTBM_REQ_OPT.NEW_LINE = true;
			objZNREQTBM_REQ_OPT.NEW_CELL = true;
			objZNREQTBM_REQ_OPT.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_REQ_OPT);
			objZNREQTBM_START_DATE.Name = "Txt_ZNREQTBM_START_DATE";
			objZNREQTBM_START_DATE.OnBlurEvents = "";
			objZNREQTBM_START_DATE.Length = 0;
			objZNREQTBM_START_DATE.Height = 0;
			objZNREQTBM_START_DATE.Decimal_Point = 0;
			objZNREQTBM_START_DATE.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_START_DATE.Compulsory = false;
			objZNREQTBM_START_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_START_DATE");
			objZNREQTBM_START_DATE.COLSPAN = 1;
			objZNREQTBM_START_DATE.ROWSPAN = 1;
			objZNREQTBM_START_DATE.Index = 100701;
			objZNREQTBM_START_DATE.NEW_LINE = true;
			objZNREQTBM_START_DATE.NEW_CELL = true;
			objZNREQTBM_START_DATE.LINE_REVEAL = false;

			// Date boxes keep Length 0. Title uses the shared lbl_Date_Column_Title caption,
			// looked up without a page code, unlike the field captions.
			objZNREQTBM_START_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
			oXForm.AddObject(objZNREQTBM_START_DATE);
			objZNREQTBM_START_TIME.Name = "Txt_ZNREQTBM_START_TIME";
			objZNREQTBM_START_TIME.OnBlurEvents = "";
			objZNREQTBM_START_TIME.Length = 5;
			objZNREQTBM_START_TIME.Height = 0;
			objZNREQTBM_START_TIME.Decimal_Point = 0;
			objZNREQTBM_START_TIME.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_START_TIME.Compulsory = false;
			objZNREQTBM_START_TIME.Caption = _Captions.Caption(UID_CODE, "lbl_START_TIME");
			objZNREQTBM_START_TIME.COLSPAN = 1;
			objZNREQTBM_START_TIME.ROWSPAN = 1;
			objZNREQTBM_START_TIME.Index = 100702;
			// NEW_LINE is false here while START_DATE's is true, so START_TIME is not flagged to
			// start a new line after START_DATE. TASK_REQ_TIME does the same after TASK_REQ_DATE.
			objZNREQTBM_START_TIME.NEW_LINE = false;
			objZNREQTBM_START_TIME.NEW_CELL = true;
			objZNREQTBM_START_TIME.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_START_TIME);
			objZNREQTBM_TASK_REQ_DATE.Name = "Txt_ZNREQTBM_TASK_REQ_DATE";
			objZNREQTBM_TASK_REQ_DATE.OnBlurEvents = "";
			objZNREQTBM_TASK_REQ_DATE.Length = 0;
			objZNREQTBM_TASK_REQ_DATE.Height = 0;
			objZNREQTBM_TASK_REQ_DATE.Decimal_Point = 0;
			objZNREQTBM_TASK_REQ_DATE.STATUS_CODE = "";
			objZNREQTBM_TASK_REQ_DATE.Compulsory = false;
			objZNREQTBM_TASK_REQ_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_TASK_REQ_DATE");
			objZNREQTBM_TASK_REQ_DATE.COLSPAN = 1;
			objZNREQTBM_TASK_REQ_DATE.ROWSPAN = 1;
			objZNREQTBM_TASK_REQ_DATE.Index = 100801;
			objZNREQTBM_TASK_REQ_DATE.NEW_LINE = true;
			objZNREQTBM_TASK_REQ_DATE.NEW_CELL = true;
			objZNREQTBM_TASK_REQ_DATE.LINE_REVEAL = false;

			objZNREQTBM_TASK_REQ_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
			oXForm.AddObject(objZNREQTBM_TASK_REQ_DATE);
			objZNREQTBM_TASK_REQ_TIME.Name = "Txt_ZNREQTBM_TASK_REQ_TIME";
			objZNREQTBM_TASK_REQ_TIME.OnBlurEvents = "";
			objZNREQTBM_TASK_REQ_TIME.Length = 5;
			objZNREQTBM_TASK_REQ_TIME.Height = 0;
			objZNREQTBM_TASK_REQ_TIME.Decimal_Point = 0;
			objZNREQTBM_TASK_REQ_TIME.STATUS_CODE = "";
			objZNREQTBM_TASK_REQ_TIME.Compulsory = false;
			objZNREQTBM_TASK_REQ_TIME.Caption = _Captions.Caption(UID_CODE, "lbl_TASK_REQ_TIME");
			objZNREQTBM_TASK_REQ_TIME.COLSPAN = 1;
			objZNREQTBM_TASK_REQ_TIME.ROWSPAN = 1;
			objZNREQTBM_TASK_REQ_TIME.Index = 100901;
			objZNREQTBM_TASK_REQ_TIME.NEW_LINE = false;
			objZNREQTBM_TASK_REQ_TIME.NEW_CELL = true;
			objZNREQTBM_TASK_REQ_TIME.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_TASK_REQ_TIME);
			objZNREQTBM_START_CLASS.Name = "Txt_ZNREQTBM_START_CLASS";
			objZNREQTBM_START_CLASS.OnBlurEvents = "";
			objZNREQTBM_START_CLASS.Length = 10;
			objZNREQTBM_START_CLASS.Height = 0;
			objZNREQTBM_START_CLASS.Decimal_Point = 0;
			objZNREQTBM_START_CLASS.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_START_CLASS.Compulsory = false;
			objZNREQTBM_START_CLASS.Caption = _Captions.Caption(UID_CODE, "lbl_START_CLASS");
			objZNREQTBM_START_CLASS.COLSPAN = 1;
			objZNREQTBM_START_CLASS.ROWSPAN = 1;
			objZNREQTBM_START_CLASS.Index = 101001;
			objZNREQTBM_START_CLASS.NEW_LINE = true;
			objZNREQTBM_START_CLASS.NEW_CELL = true;
			objZNREQTBM_START_CLASS.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_START_CLASS);

			// Process fills oXOption.Option for OPT_START_CLASS. It is read right away because the
			// same object is pointed at OPT_REQ_STATUS later.
			oXOption.OPT_CODE = "OPT_START_CLASS";

			oXOption.Process();

			objZNREQTBM_START_CLASS.Option = oXOption.Option;
			objZNREQTBM_START_OPT13.Name = "Txt_ZNREQTBM_START_OPT13";
			objZNREQTBM_START_OPT13.OnBlurEvents = "";
			objZNREQTBM_START_OPT13.Length = 2;
			objZNREQTBM_START_OPT13.Height = 0;
			objZNREQTBM_START_OPT13.Decimal_Point = 0;
			objZNREQTBM_START_OPT13.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_START_OPT13.Compulsory = false;
			objZNREQTBM_START_OPT13.Caption = _Captions.Caption(UID_CODE, "lbl_START_OPT13");
			objZNREQTBM_START_OPT13.COLSPAN = 2;
			objZNREQTBM_START_OPT13.ROWSPAN = 1;
			objZNREQTBM_START_OPT13.Index = 101002;
			objZNREQTBM_START_OPT13.NEW_LINE = true;
			objZNREQTBM_START_OPT13.NEW_CELL = true;
			// START_OPT13 is the only fixed field with LINE_REVEAL true.
			objZNREQTBM_START_OPT13.LINE_REVEAL = true;

			oXForm.AddObject(objZNREQTBM_START_OPT13);
			objZNREQTBM_START_OPT01.Name = "Txt_ZNREQTBM_START_OPT01";
			objZNREQTBM_START_OPT01.OnBlurEvents = "";
			objZNREQTBM_START_OPT01.Length = 10;
			objZNREQTBM_START_OPT01.Height = 0;
			objZNREQTBM_START_OPT01.Decimal_Point = 0;
			objZNREQTBM_START_OPT01.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_START_OPT01.Compulsory = false;
			objZNREQTBM_START_OPT01.Caption = _Captions.Caption(UID_CODE, "lbl_START_OPT01");
			objZNREQTBM_START_OPT01.COLSPAN = 1;
			objZNREQTBM_START_OPT01.ROWSPAN = 1;
			objZNREQTBM_START_OPT01.Index = 101003;
			// NEW_LINE is true on OPT01, OPT04, OPT07 and OPT10 and false on the rest. The twelve
			// check boxes therefore fall into four lines of three: 01 to 03, 04 to 06, 07 to 09
			// and 10 to 12.
			objZNREQTBM_START_OPT01.NEW_LINE = true;
			objZNREQTBM_START_OPT01.NEW_CELL = true;
			objZNREQTBM_START_OPT01.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_START_OPT01);
			objZNREQTBM_START_OPT02.Name = "Txt_ZNREQTBM_START_OPT02";
			objZNREQTBM_START_OPT02.OnBlurEvents = "";
			objZNREQTBM_START_OPT02.Length = 10;
			objZNREQTBM_START_OPT02.Height = 0;
			objZNREQTBM_START_OPT02.Decimal_Point = 0;
			objZNREQTBM_START_OPT02.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_START_OPT02.Compulsory = false;
			objZNREQTBM_START_OPT02.Caption = _Captions.Caption(UID_CODE, "lbl_START_OPT02");
			objZNREQTBM_START_OPT02.COLSPAN = 1;
			objZNREQTBM_START_OPT02.ROWSPAN = 1;
			objZNREQTBM_START_OPT02.Index = 101101;
			objZNREQTBM_START_OPT02.NEW_LINE = false;
			objZNREQTBM_START_OPT02.NEW_CELL = true;
			objZNREQTBM_START_OPT02.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_START_OPT02);
			objZNREQTBM_START_OPT03.Name = "Txt_ZNREQTBM_START_OPT03";
			objZNREQTBM_START_OPT03.OnBlurEvents = "";
			objZNREQTBM_START_OPT03.Length = 10;
			objZNREQTBM_START_OPT03.Height = 0;
			objZNREQTBM_START_OPT03.Decimal_Point = 0;
			objZNREQTBM_START_OPT03.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_START_OPT03.Compulsory = false;
			objZNREQTBM_START_OPT03.Caption = _Captions.Caption(UID_CODE, "lbl_START_OPT03");
			objZNREQTBM_START_OPT03.COLSPAN = 1;
			objZNREQTBM_START_OPT03.ROWSPAN = 1;
			objZNREQTBM_START_OPT03.Index = 101102;
			objZNREQTBM_START_OPT03.NEW_LINE = false;
			objZNREQTBM_START_OPT03.NEW_CELL = true;
			objZNREQTBM_START_OPT03.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_START_OPT03);
			objZNREQTBM_START_OPT04.Name = "Txt_ZNREQTBM_START_OPT04";
			objZNREQTBM_START_OPT04.OnBlurEvents = "";
			objZNREQTBM_START_OPT04.Length = 10;
			objZNREQTBM_START_OPT04.Height = 0;
			objZNREQTBM_START_OPT04.Decimal_Point = 0;
			objZNREQTBM_START_OPT04.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_START_OPT04.Compulsory = false;
			objZNREQTBM_START_OPT04.Caption = _Captions.Caption(UID_CODE, "lbl_START_OPT04");
			objZNREQTBM_START_OPT04.COLSPAN = 1;
			objZNREQTBM_START_OPT04.ROWSPAN = 1;
			objZNREQTBM_START_OPT04.Index = 101103;
			objZNREQTBM_START_OPT04.NEW_LINE = true;
			objZNREQTBM_START_OPT04.NEW_CELL = true;
			objZNREQTBM_START_OPT04.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_START_OPT04);
			objZNREQTBM_START_OPT05.Name = "Txt_ZNREQTBM_START_OPT05";
			objZNREQTBM_START_OPT05.OnBlurEvents = "";
			objZNREQTBM_START_OPT05.Length = 10;
			objZNREQTBM_START_OPT05.Height = 0;
			objZNREQTBM_START_OPT05.Decimal_Point = 0;
			objZNREQTBM_START_OPT05.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_START_OPT05.Compulsory = false;
			objZNREQTBM_START_OPT05.Caption = _Captions.Caption(UID_CODE, "lbl_START_OPT05");
			objZNREQTBM_START_OPT05.COLSPAN = 1;
			objZNREQTBM_START_OPT05.ROWSPAN = 1;
			objZNREQTBM_START_OPT05.Index = 101201;
			objZNREQTBM_START_OPT05.NEW_LINE = false;
			objZNREQTBM_START_OPT05.NEW_CELL = true;
			objZNREQTBM_START_OPT05.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_START_OPT05);
			objZNREQTBM_START_OPT06.Name = "Txt_ZNREQTBM_START_OPT06";
			objZNREQTBM_START_OPT06.OnBlurEvents = "";
			objZNREQTBM_START_OPT06.Length = 10;
			objZNREQTBM_START_OPT06.Height = 0;
			objZNREQTBM_START_OPT06.Decimal_Point = 0;
			objZNREQTBM_START_OPT06.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_START_OPT06.Compulsory = false;
			objZNREQTBM_START_OPT06.Caption = _Captions.Caption(UID_CODE, "lbl_START_OPT06");
			objZNREQTBM_START_OPT06.COLSPAN = 1;
			objZNREQTBM_START_OPT06.ROWSPAN = 1;
			objZNREQTBM_START_OPT06.Index = 101202;
			objZNREQTBM_START_OPT06.NEW_LINE = false;
			objZNREQTBM_START_OPT06.NEW_CELL = true;
			objZNREQTBM_START_OPT06.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_START_OPT06);
			objZNREQTBM_START_OPT07.Name = "Txt_ZNREQTBM_START_OPT07";
			objZNREQTBM_START_OPT07.OnBlurEvents = "";
			objZNREQTBM_START_OPT07.Length = 10;
			objZNREQTBM_START_OPT07.Height = 0;
			objZNREQTBM_START_OPT07.Decimal_Point = 0;
			objZNREQTBM_START_OPT07.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_START_OPT07.Compulsory = false;
			objZNREQTBM_START_OPT07.Caption = _Captions.Caption(UID_CODE, "lbl_START_OPT07");
			objZNREQTBM_START_OPT07.COLSPAN = 1;
			objZNREQTBM_START_OPT07.ROWSPAN = 1;
			objZNREQTBM_START_OPT07.Index = 101203;
			objZNREQTBM_START_OPT07.NEW_LINE = true;
			objZNREQTBM_START_OPT07.NEW_CELL = true;
			objZNREQTBM_START_OPT07.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_START_OPT07);
			objZNREQTBM_START_OPT08.Name = "Txt_ZNREQTBM_START_OPT08";
			objZNREQTBM_START_OPT08.OnBlurEvents = "";
			objZNREQTBM_START_OPT08.Length = 10;
			objZNREQTBM_START_OPT08.Height = 0;
			objZNREQTBM_START_OPT08.Decimal_Point = 0;
			objZNREQTBM_START_OPT08.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_START_OPT08.Compulsory = false;
			objZNREQTBM_START_OPT08.Caption = _Captions.Caption(UID_CODE, "lbl_START_OPT08");
			objZNREQTBM_START_OPT08.COLSPAN = 1;
			objZNREQTBM_START_OPT08.ROWSPAN = 1;
			objZNREQTBM_START_OPT08.Index = 101301;
			objZNREQTBM_START_OPT08.NEW_LINE = false;
			objZNREQTBM_START_OPT08.NEW_CELL = true;
			objZNREQTBM_START_OPT08.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_START_OPT08);
			objZNREQTBM_START_OPT09.Name = "Txt_ZNREQTBM_START_OPT09";
			objZNREQTBM_START_OPT09.OnBlurEvents = "";
			objZNREQTBM_START_OPT09.Length = 10;
			objZNREQTBM_START_OPT09.Height = 0;
			objZNREQTBM_START_OPT09.Decimal_Point = 0;
			objZNREQTBM_START_OPT09.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_START_OPT09.Compulsory = false;
			objZNREQTBM_START_OPT09.Caption = _Captions.Caption(UID_CODE, "lbl_START_OPT09");
			objZNREQTBM_START_OPT09.COLSPAN = 1;
			objZNREQTBM_START_OPT09.ROWSPAN = 1;
			objZNREQTBM_START_OPT09.Index = 101302;
			objZNREQTBM_START_OPT09.NEW_LINE = false;
			objZNREQTBM_START_OPT09.NEW_CELL = true;
			objZNREQTBM_START_OPT09.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_START_OPT09);
			objZNREQTBM_START_OPT10.Name = "Txt_ZNREQTBM_START_OPT10";
			objZNREQTBM_START_OPT10.OnBlurEvents = "";
			objZNREQTBM_START_OPT10.Length = 10;
			objZNREQTBM_START_OPT10.Height = 0;
			objZNREQTBM_START_OPT10.Decimal_Point = 0;
			objZNREQTBM_START_OPT10.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_START_OPT10.Compulsory = false;
			objZNREQTBM_START_OPT10.Caption = _Captions.Caption(UID_CODE, "lbl_START_OPT10");
			objZNREQTBM_START_OPT10.COLSPAN = 1;
			objZNREQTBM_START_OPT10.ROWSPAN = 1;
			objZNREQTBM_START_OPT10.Index = 101303;
			objZNREQTBM_START_OPT10.NEW_LINE = true;
			objZNREQTBM_START_OPT10.NEW_CELL = true;
			objZNREQTBM_START_OPT10.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_START_OPT10);
			objZNREQTBM_START_OPT11.Name = "Txt_ZNREQTBM_START_OPT11";
			objZNREQTBM_START_OPT11.OnBlurEvents = "";
			objZNREQTBM_START_OPT11.Length = 0;
			objZNREQTBM_START_OPT11.Height = 0;
			objZNREQTBM_START_OPT11.Decimal_Point = 0;
			objZNREQTBM_START_OPT11.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_START_OPT11.Compulsory = false;
			objZNREQTBM_START_OPT11.Caption = _Captions.Caption(UID_CODE, "lbl_START_OPT11");
			objZNREQTBM_START_OPT11.COLSPAN = 1;
			objZNREQTBM_START_OPT11.ROWSPAN = 1;
			objZNREQTBM_START_OPT11.Index = 101401;
			objZNREQTBM_START_OPT11.NEW_LINE = false;
			objZNREQTBM_START_OPT11.NEW_CELL = true;
			objZNREQTBM_START_OPT11.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_START_OPT11);
			objZNREQTBM_START_OPT12.Name = "Txt_ZNREQTBM_START_OPT12";
			objZNREQTBM_START_OPT12.OnBlurEvents = "";
			objZNREQTBM_START_OPT12.Length = 10;
			objZNREQTBM_START_OPT12.Height = 0;
			objZNREQTBM_START_OPT12.Decimal_Point = 0;
			objZNREQTBM_START_OPT12.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_START_OPT12.Compulsory = false;
			objZNREQTBM_START_OPT12.Caption = _Captions.Caption(UID_CODE, "lbl_START_OPT12");
			objZNREQTBM_START_OPT12.COLSPAN = 1;
			objZNREQTBM_START_OPT12.ROWSPAN = 1;
			objZNREQTBM_START_OPT12.Index = 101501;
			objZNREQTBM_START_OPT12.NEW_LINE = false;
			objZNREQTBM_START_OPT12.NEW_CELL = true;
			objZNREQTBM_START_OPT12.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_START_OPT12);
			objZNREQTBM_START_OPT15.Name = "Txt_ZNREQTBM_START_OPT15";
			objZNREQTBM_START_OPT15.OnBlurEvents = "";
			objZNREQTBM_START_OPT15.Length = 60;
			objZNREQTBM_START_OPT15.Height = 0;
			objZNREQTBM_START_OPT15.Decimal_Point = 0;
			objZNREQTBM_START_OPT15.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_START_OPT15.Compulsory = false;
			objZNREQTBM_START_OPT15.Caption = _Captions.Caption(UID_CODE, "lbl_START_OPT15");
			objZNREQTBM_START_OPT15.COLSPAN = 6;
			objZNREQTBM_START_OPT15.ROWSPAN = 1;
			objZNREQTBM_START_OPT15.Index = 101601;
			objZNREQTBM_START_OPT15.NEW_LINE = true;
			objZNREQTBM_START_OPT15.NEW_CELL = true;
			objZNREQTBM_START_OPT15.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_START_OPT15);
			objZNREQTBM_REQ_RMKS.Name = "Txt_ZNREQTBM_REQ_RMKS";
			objZNREQTBM_REQ_RMKS.OnBlurEvents = "";
			objZNREQTBM_REQ_RMKS.Length = 60;
			objZNREQTBM_REQ_RMKS.Height = 0;
			objZNREQTBM_REQ_RMKS.Decimal_Point = 0;
			objZNREQTBM_REQ_RMKS.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_REQ_RMKS.Compulsory = false;
			objZNREQTBM_REQ_RMKS.Caption = _Captions.Caption(UID_CODE, "lbl_REQ_RMKS");
			// COLSPAN 9 makes the remarks box the widest field; the other fixed fields span 1, 2
			// or 6.
			objZNREQTBM_REQ_RMKS.COLSPAN = 9;
			objZNREQTBM_REQ_RMKS.ROWSPAN = 1;
			objZNREQTBM_REQ_RMKS.Index = 101701;
			objZNREQTBM_REQ_RMKS.NEW_LINE = true;
			objZNREQTBM_REQ_RMKS.NEW_CELL = true;
			objZNREQTBM_REQ_RMKS.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_REQ_RMKS);
			objZNREQTBM_START_BIT.Name = "Txt_ZNREQTBM_START_BIT";
			objZNREQTBM_START_BIT.OnBlurEvents = "";
			objZNREQTBM_START_BIT.Length = 0;
			objZNREQTBM_START_BIT.Height = 0;
			objZNREQTBM_START_BIT.Decimal_Point = 0;
			objZNREQTBM_START_BIT.STATUS_CODE = "ADDNEW,UPDATE";
			objZNREQTBM_START_BIT.Compulsory = false;
			objZNREQTBM_START_BIT.Caption = _Captions.Caption(UID_CODE, "lbl_START_BIT");
			objZNREQTBM_START_BIT.COLSPAN = 6;
			objZNREQTBM_START_BIT.ROWSPAN = 1;
			objZNREQTBM_START_BIT.Index = 101801;
			objZNREQTBM_START_BIT.NEW_LINE = true;
			objZNREQTBM_START_BIT.NEW_CELL = true;
			objZNREQTBM_START_BIT.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_START_BIT);
			objZNREQTBM_REQ_STATUS.Name = "Txt_ZNREQTBM_REQ_STATUS";
			objZNREQTBM_REQ_STATUS.OnBlurEvents = "";
			objZNREQTBM_REQ_STATUS.Length = 12;
			objZNREQTBM_REQ_STATUS.Height = 0;
			objZNREQTBM_REQ_STATUS.Decimal_Point = 0;
			objZNREQTBM_REQ_STATUS.STATUS_CODE = "";
			objZNREQTBM_REQ_STATUS.Compulsory = false;
			objZNREQTBM_REQ_STATUS.Caption = _Captions.Caption(UID_CODE, "lbl_REQ_STATUS");
			objZNREQTBM_REQ_STATUS.COLSPAN = 2;
			objZNREQTBM_REQ_STATUS.ROWSPAN = 1;
			objZNREQTBM_REQ_STATUS.Index = 101901;
			objZNREQTBM_REQ_STATUS.NEW_LINE = true;
			objZNREQTBM_REQ_STATUS.NEW_CELL = true;
			objZNREQTBM_REQ_STATUS.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_REQ_STATUS);

			// Reuses oXOption, which is why START_CLASS read its list before this point.
			oXOption.OPT_CODE = "OPT_REQ_STATUS";

			oXOption.Process();

			objZNREQTBM_REQ_STATUS.Option = oXOption.Option;
			objZNREQTBM_REQ_USER.Name = "Txt_ZNREQTBM_REQ_USER";
			objZNREQTBM_REQ_USER.OnBlurEvents = "";
			objZNREQTBM_REQ_USER.Length = 12;
			objZNREQTBM_REQ_USER.Height = 0;
			objZNREQTBM_REQ_USER.Decimal_Point = 0;
			objZNREQTBM_REQ_USER.STATUS_CODE = "";
			objZNREQTBM_REQ_USER.Compulsory = false;
			objZNREQTBM_REQ_USER.Caption = _Captions.Caption(UID_CODE, "lbl_REQ_USER");
			objZNREQTBM_REQ_USER.COLSPAN = 2;
			objZNREQTBM_REQ_USER.ROWSPAN = 1;
			objZNREQTBM_REQ_USER.Index = 102001;
			objZNREQTBM_REQ_USER.NEW_LINE = true;
			objZNREQTBM_REQ_USER.NEW_CELL = true;
			objZNREQTBM_REQ_USER.LINE_REVEAL = false;

			oXForm.AddObject(objZNREQTBM_REQ_USER);

			// Uses the same browser pattern as UID_CODE, with UGET_CODE LOGON_ID, ACTIVE_FIELD
			// ZNUSERTM.LOGON_ID and a RefreshData blur call that replaces the empty one.
			objZNREQTBM_REQ_USER.Browser = objZNREQTBM_REQ_USERBrw;

			objZNREQTBM_REQ_USERBrw.UGET_CODE = "LOGON_ID";

			objZNREQTBM_REQ_USERBrw.Data_Viewer = "";

			objZNREQTBM_REQ_USERBrw.ACTIVE_FIELD  = "ZNUSERTM.LOGON_ID";

			objZNREQTBM_REQ_USER.OnBlurEvents = "RefreshData('LOGON_ID','XREF','Txt_ZNREQTBM_REQ_USER');";

			objZNREQTBM_REQ_USER.UGET_CODE = "LOGON_ID";
		


			/// 讀取自訂欄位資料

			ZZCDF.Process();

			
			// ZZCDF.Process has loaded the extra-field rows. For each row a control type is chosen
			// from CDF_TP_CODE: D gives a date box, L a check box, N a float box, and any other
			// code, including empty, a text box.
			AComponent d;

			foreach (MDS.VContexts VENT in ZZCDF.ZZCDFS)
			{
				if (VENT.getValue("CDF_TP_CODE") == "D")
				{		
					d = new WebDateBox();	
				}
				else if (VENT.getValue("CDF_TP_CODE") == "L")
				{		
					d = new WebCheckBox();	
				}
				else if (VENT.getValue("CDF_TP_CODE") == "N")
				{		
					d = new WebFloatBox();	
				}
				else
				{
					d = new WebTextBox();	
				}

				
				// Settings come straight from the row. For CDF_CODE A1 the control is named
				// Txt_CDF_A1, Index takes ORDINAL, and Compulsory is the inverse of
				// COLUMN_NULLABLE, so a non-nullable column becomes compulsory.
				d.Name = "Txt_CDF_" + VENT.getValue("CDF_CODE");
				d.Length = VENT.getInteger("CDF_LENGTH");
				d.Height = 1;  /// 預約欄位用
				d.Decimal_Point = VENT.getInteger("DECIMAL_POINT");
				d.STATUS_CODE = VENT.getValue("STATUS_CODE"); 
				d.Compulsory  = !VENT.getBoolean("COLUMN_NULLABLE"); 
				// A non-empty LABEL_ID is resolved through the caption set; otherwise CDF_NAME01
				// is shown as it stands.
				if (VENT.getValue("LABEL_ID") != "")
				{
					d.Caption = _Captions.Caption(UID_CODE, VENT.getValue("LABEL_ID"));
				}
				else
				{
					d.Caption = VENT.getValue("CDF_NAME01"); /// 原始表達欄位
				}
				
				d.COLSPAN = 1;
				d.ROWSPAN = 1;
				d.Index = VENT.getInteger("ORDINAL");
				d.NEW_LINE = true;
				d.NEW_CELL = true;
				d.LINE_REVEAL = false;

				// Kept in _ZZCDFElect and also put on the form. COLSPAN, ROWSPAN and the line
				// flags are fixed here and ignore any layout in the row.
				this._ZZCDFElect.Add(d);
				oXForm.AddObject(d);
			}
			


			
			#region 設定不可瀏覽的欄位

			// The security and audit captions are attached only when AccessRight grants
			// SECURITY_CODE for this page and ZZLOGON_ID, and through AuthObject rather than
			// AddObject. Without that right, getValue still fills them, but they are not added to
			// the form here.
			if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE") == true)
			{
				// NEW_LINE is set on CODE1, CODE3, CODE5, USECURITY_RIGHT, UZADD_DATE and
				// UZCHG_DATE, pairing each with the caption after it. USTAGE_CODE gets NEW_LINE
				// false to follow USECURITY_RIGHT.
				objZNREQTBM_USECURITY_CODE1.NEW_LINE = true;

				objZNREQTBM_USECURITY_CODE1.Name = "Txt_ZNREQTBM_USECURITY_CODE1";

				objZNREQTBM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");

				oXForm.AuthObject(objZNREQTBM_USECURITY_CODE1); 

				objZNREQTBM_USECURITY_CODE2.Name = "Txt_ZNREQTBM_USECURITY_CODE2";

				objZNREQTBM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");

				oXForm.AuthObject(objZNREQTBM_USECURITY_CODE2); 

				objZNREQTBM_USECURITY_CODE3.NEW_LINE = true;

				objZNREQTBM_USECURITY_CODE3.Name = "Txt_ZNREQTBM_USECURITY_CODE3";

				objZNREQTBM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");

				oXForm.AuthObject(objZNREQTBM_USECURITY_CODE3); 

				objZNREQTBM_USECURITY_CODE4.Name = "Txt_ZNREQTBM_USECURITY_CODE4";

				objZNREQTBM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");

				oXForm.AuthObject(objZNREQTBM_USECURITY_CODE4); 

				objZNREQTBM_USECURITY_CODE5.NEW_LINE = true;

				objZNREQTBM_USECURITY_CODE5.Name = "Txt_ZNREQTBM_USECURITY_CODE5";

				objZNREQTBM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");

				oXForm.AuthObject(objZNREQTBM_USECURITY_CODE5); 

				objZNREQTBM_USECURITY_CODE6.Name = "Txt_ZNREQTBM_USECURITY_CODE6";

				objZNREQTBM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");

				oXForm.AuthObject(objZNREQTBM_USECURITY_CODE6); 

				objZNREQTBM_USECURITY_RIGHT.NEW_LINE = true;

				objZNREQTBM_USECURITY_RIGHT.Name = "Txt_ZNREQTBM_USECURITY_RIGHT";

				objZNREQTBM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");

				oXForm.AuthObject(objZNREQTBM_USECURITY_RIGHT); 

				objZNREQTBM_USTAGE_CODE.NEW_LINE = false;

				objZNREQTBM_USTAGE_CODE.Name = "Txt_ZNREQTBM_USTAGE_CODE";

				objZNREQTBM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");

				oXForm.AuthObject(objZNREQTBM_USTAGE_CODE); 

				objZNREQTBM_UZADD_DATE.NEW_LINE = true;

				objZNREQTBM_UZADD_DATE.Name = "Txt_ZNREQTBM_UZADD_DATE";

				objZNREQTBM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");

				oXForm.AuthObject(objZNREQTBM_UZADD_DATE); 

				objZNREQTBM_UZADD_USER.Name = "Txt_ZNREQTBM_UZADD_USER";

				objZNREQTBM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");

				oXForm.AuthObject(objZNREQTBM_UZADD_USER); 

				objZNREQTBM_UZCHG_DATE.NEW_LINE = true;

				objZNREQTBM_UZCHG_DATE.Name = "Txt_ZNREQTBM_UZCHG_DATE";

				objZNREQTBM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");

				oXForm.AuthObject(objZNREQTBM_UZCHG_DATE); 

				objZNREQTBM_UZCHG_USER.Name = "Txt_ZNREQTBM_UZCHG_USER";

				objZNREQTBM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");

				oXForm.AuthObject(objZNREQTBM_UZCHG_USER); 

			}
			#endregion 設定不可瀏覽的欄位



			// Added with STATUS_CODE HIDDEN, which Render never changes.
			objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE"; //相關檔案根目錄目錄

			objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");

			objDATA_VFS_UXDIR_CODE.NEW_CELL = true;  

			objDATA_VFS_UXDIR_CODE.NEW_LINE = true;  

			objDATA_VFS_UXDIR_CODE.Index = 102002;

			objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";

			oXForm.AddObject(objDATA_VFS_UXDIR_CODE);



			/// 自動加出一欄位名稱的於最下方

			objZNREQTBM_XUID_CODE.NEW_LINE = true;

			objZNREQTBM_XUID_CODE.Name = "Txt_ZNREQTBM_XUID_CODE";

			objZNREQTBM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE"); 

			// Text is the fixed page code. It is attached through AuthObject outside the
			// permission check, so it is set up whatever AccessRight returned.
			objZNREQTBM_XUID_CODE.Text = UID_CODE;	

			oXForm.AuthObject(objZNREQTBM_XUID_CODE);





			// Processed only now, once every fixed and extra field is on oXForm, and then handed
			// to the form.
			oXDepend.Process();

			oXForm.AddXDepend(oXDepend.Depends);



			// The form goes to the window only after its fields and dependencies are complete.
			oWindow.AddWebForm(oXForm);



			#endregion


			
			#region 宣告分頁查詢物件
			// The grid uses the query code QID02180A, the same one stored in _STATUS_DATA as
			// ZZUSQL_CODE, and shows 15 rows a page.
			_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;

			_WebCellsPanel.Name = "Wxf"; 

			_WebCellsPanel.UID_CODE = UID_CODE;

			_WebCellsPanel.USQL_CODE = "QID02180A"; /// UID02180A_VIEW

			_WebCellsPanel.STATUS_CODE = "VIEW"; /// 查詢模式 XVIEW

			_WebCellsPanel.IsRender = true; /// 是否沿用原繪製語法

			_WebCellsPanel.DbName = DbName;

			_WebCellsPanel.PageSize = 15; //預設一頁 15 筆

			// The grid's OnInit runs after its name, codes, DbName and page size are set;
			// WxfLook_Up is assigned only after that call.
			_WebCellsPanel.OnInit(objHttpContext);	

			_WebCellsPanel.WxfLook_Up = true;   /// 是否要呼叫 Look Up (set <select ....)

			// USQL_CODE was set to QID02180A just above, so this check passes and the grid is
			// added.
			if (_WebCellsPanel.USQL_CODE != "")
			{
				oWindow.AddWxfPanel(_WebCellsPanel);
			}

			oWindow.DbName = DbName;

			// Called last, after the lookup, the form and the grid are all on the window.
			oWindow.OnInit(objHttpContext);   /// 建置完 WebForm 後才可以呼叫

			#endregion


			
		}   /// 結束 OnInit	




		/// <summary>

		/// 負責輸出資料的函數

		/// </summary>

		/// <param name="objTextWriter"></param>

		public void Render(System.Web.UI.HtmlTextWriter objTextWriter)

		{
			// Render expects OnInit to have run, because it uses Trans, the configured controls
			// and oWindow. It first stores the grid's VIEW_STATUS and the view stage into the
			// panels under UID02180A.
			objWebPanels.setValue("UID02180A", "view_status", _WebCellsPanel.VIEW_STATUS);

			objWebPanels["UID02180A", "stage"] = ZZVIEW_STAGEU_CODE;

			// Built from the BASIC button set for this page and the entity's DATA_STATUS_CODE, not
			// this view's DATA_STATUS_CODE property. Its XWebBTNS replaces objWebBTNS and is the
			// button set added to the window.
			dbToolbar oToolbar = new dbToolbar();

			oToolbar.BTNS_CODE = "BASIC;";

			oToolbar.UID_CODE = UID_CODE;

			oToolbar.Trans = Trans;

			oToolbar.DATA_STATUS_CODE = _UID02180AEntity.DATA_STATUS_CODE;
			oToolbar.Process();          

			objWebBTNS = oToolbar.XWebBTNS;
       

			ZZBTNS ZZBTNS = new ZZBTNS();

			ZZBTNS.BTNS_CODE = "UID02180A_FUNS;Basic_VFS";

			ZZBTNS.UID_CODE = UID_CODE;

			ZZBTNS.BTN_CLASS_CODE = "FUNS";

			ZZBTNS.Trans = Trans;

            ZZBTNS.DATA_STATUS_CODE = _UID02180AEntity.DATA_STATUS_CODE;

			ZZBTNS.Process();

			if (ZZBTNS.BTNS != null)
			{
			}

			ZZBTNS = new ZZBTNS();

			ZZBTNS.BTNS_CODE = "ADVANCE;UID02180A";

			ZZBTNS.UID_CODE = UID_CODE;

			ZZBTNS.BTN_CLASS_CODE = "PRINT";

			ZZBTNS.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

			ZZBTNS.Trans = Trans;

			ZZBTNS.DATA_STATUS_CODE = _UID02180AEntity.DATA_STATUS_CODE;
			ZZBTNS.Process();
         

			if (ZZBTNS.BTNS != null)
			{
			}

			oWindow.AddToolBar(objWebBTNS);





			#region 輸入的表單的設定

			// Shows the current view stage rather than an entity value.
			objZNREQTBM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;

			// START_OPT15 is hidden first so that only the E branch below can make it editable
			// again.
			objZNREQTBM_START_OPT15.STATUS_CODE = "HIDDEN";

			// The layout follows the START_CLASS control's Text at render time, so getValue or the
			// posted form must already have set it. For W, OPT01 to OPT07 get Monday to Sunday
			// captions, OPT08 to OPT12 are hidden, and OPT13 keeps its configured state.
			if (objZNREQTBM_START_CLASS.Text == "W")
			{
				objZNREQTBM_START_OPT01.Caption = _Captions.Caption(UID_CODE, "lbl_Mon");

				objZNREQTBM_START_OPT02.Caption = _Captions.Caption(UID_CODE, "lbl_Tue");

				objZNREQTBM_START_OPT03.Caption = _Captions.Caption(UID_CODE, "lbl_Wed");

				objZNREQTBM_START_OPT04.Caption = _Captions.Caption(UID_CODE, "lbl_Thu");

				objZNREQTBM_START_OPT05.Caption = _Captions.Caption(UID_CODE, "lbl_Fri");

				objZNREQTBM_START_OPT06.Caption = _Captions.Caption(UID_CODE, "lbl_Sat");

				objZNREQTBM_START_OPT07.Caption = _Captions.Caption(UID_CODE, "lbl_Sun");

				objZNREQTBM_START_OPT08.STATUS_CODE = "HIDDEN"; 

				objZNREQTBM_START_OPT09.STATUS_CODE = "HIDDEN"; 

				objZNREQTBM_START_OPT10.STATUS_CODE = "HIDDEN"; 

				objZNREQTBM_START_OPT11.STATUS_CODE = "HIDDEN"; 

				objZNREQTBM_START_OPT12.STATUS_CODE = "HIDDEN"; 

			}
			else if (objZNREQTBM_START_CLASS.Text == "M")
			{
				// For M, all twelve check boxes are relabelled January to December, OPT13 gets the
				// lbl_Day caption, and none are hidden.
				objZNREQTBM_START_OPT01.Caption = _Captions.Caption(UID_CODE, "lbl_Jan");

				objZNREQTBM_START_OPT02.Caption = _Captions.Caption(UID_CODE, "lbl_Feb");

				objZNREQTBM_START_OPT03.Caption = _Captions.Caption(UID_CODE, "lbl_Mar");

				objZNREQTBM_START_OPT04.Caption = _Captions.Caption(UID_CODE, "lbl_Apr");

				objZNREQTBM_START_OPT05.Caption = _Captions.Caption(UID_CODE, "lbl_May");

				objZNREQTBM_START_OPT06.Caption = _Captions.Caption(UID_CODE, "lbl_Jun");

				objZNREQTBM_START_OPT07.Caption = _Captions.Caption(UID_CODE, "lbl_Jul");

				objZNREQTBM_START_OPT08.Caption = _Captions.Caption(UID_CODE, "lbl_Aug");

				objZNREQTBM_START_OPT09.Caption = _Captions.Caption(UID_CODE, "lbl_Sep");

				objZNREQTBM_START_OPT10.Caption = _Captions.Caption(UID_CODE, "lbl_Oct");

				objZNREQTBM_START_OPT11.Caption = _Captions.Caption(UID_CODE, "lbl_Nov");

				objZNREQTBM_START_OPT12.Caption = _Captions.Caption(UID_CODE, "lbl_Dec");

				objZNREQTBM_START_OPT13.Caption = _Captions.Caption(UID_CODE, "lbl_Day");

			}
			else
			{
				// Any other class, including empty, hides all twelve check boxes. OPT13 stays
				// visible unless the class is N or E, and only E reopens START_OPT15. For example,
				// class D hides OPT01 to OPT12 and OPT15 but leaves OPT13 visible.
				objZNREQTBM_START_OPT01.STATUS_CODE = "HIDDEN"; 

				objZNREQTBM_START_OPT02.STATUS_CODE = "HIDDEN"; 

				objZNREQTBM_START_OPT03.STATUS_CODE = "HIDDEN"; 

				objZNREQTBM_START_OPT04.STATUS_CODE = "HIDDEN"; 

				objZNREQTBM_START_OPT05.STATUS_CODE = "HIDDEN"; 

				objZNREQTBM_START_OPT06.STATUS_CODE = "HIDDEN"; 

				objZNREQTBM_START_OPT07.STATUS_CODE = "HIDDEN"; 

				objZNREQTBM_START_OPT08.STATUS_CODE = "HIDDEN"; 

				objZNREQTBM_START_OPT09.STATUS_CODE = "HIDDEN"; 

				objZNREQTBM_START_OPT10.STATUS_CODE = "HIDDEN"; 

				objZNREQTBM_START_OPT11.STATUS_CODE = "HIDDEN"; 

				objZNREQTBM_START_OPT12.STATUS_CODE = "HIDDEN"; 

				if (objZNREQTBM_START_CLASS.Text == "N")
				{
					objZNREQTBM_START_OPT13.STATUS_CODE = "HIDDEN"; 
				}		
				if (objZNREQTBM_START_CLASS.Text == "E")
				{
					objZNREQTBM_START_OPT13.STATUS_CODE = "HIDDEN"; 
					objZNREQTBM_START_OPT15.STATUS_CODE = "ADDNEW,UPDATE"; 
					objZNREQTBM_START_OPT15.Caption = _Captions.Caption(UID_CODE, "lbl_Expression");
				}		
			}
			#endregion



			// Stores the view codes back into the status object OnInit read them from, so a change
			// made during this request is what gets saved.
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;

			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;

			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;

			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;


			_WebCellsPanel.Trans = Trans;

			_WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE; 

			_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE; 

			_WebCellsPanel.ZZEventArgs = ZZEventArgs; 

			_WebCellsPanel.Pointer_Value = _UID02180AEntity.PK_DATA; /// 用來點擊某資料顯示在輸入表單上   Modfity By 2009/06/15

			if (_WebCellsPanel.USQL_CODE != "")
			{
				// A filter is added only when both the dropdown choice and the lookup text are
				// non-empty; if either is empty, this block adds no filter.
				if (_WebOption.Text != "" && _WebLookup.Text != "")
				{
					// Builds a semicolon-led list of the thirteen dropdown columns:
					// ";ZNREQTBM.REQ_CODE;ZNREQTBM.UID_CODE;...;ZNREQTBM.REQ_USER". All of them
					// are columns that setValue converts with ToString; the date, numeric and
					// check box columns are not in it.
					String XLFields = "";
					XLFields = XLFields + ";ZNREQTBM.REQ_CODE";
					XLFields = XLFields + ";ZNREQTBM.UID_CODE";
					XLFields = XLFields + ";ZNREQTBM.REQ_NAME01";
					XLFields = XLFields + ";ZNREQTBM.REQ_NAME02";
					XLFields = XLFields + ";ZNREQTBM.REQ_URL";
					XLFields = XLFields + ";ZNREQTBM.REQ_OPT";
					XLFields = XLFields + ";ZNREQTBM.START_TIME";
					XLFields = XLFields + ";ZNREQTBM.TASK_REQ_TIME";
					XLFields = XLFields + ";ZNREQTBM.START_CLASS";
					XLFields = XLFields + ";ZNREQTBM.START_OPT15";
					XLFields = XLFields + ";ZNREQTBM.REQ_RMKS";
					XLFields = XLFields + ";ZNREQTBM.REQ_STATUS";
					XLFields = XLFields + ";ZNREQTBM.REQ_USER";

					MDS.ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
					// There are three cases. A choice that already contains a semicolon is passed
					// as its own column list under ZZLOOKUP_ANY_COLUMN. The exact value
					// ZZLOOKUP_ANY_COLUMN is expanded to XLFields. Any single column, such as
					// ZNREQTBM.REQ_URL, goes in with an empty key.
					if (_WebOption.Text.IndexOf(";") >= 0)
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
					}
					else
					{
						if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
						{
							_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", XLFields, _WebLookup.Text);
						}
						else
						{
							_WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
						}	
					}
							
				}
			}
			// Runs after the view codes, pointer value and any filter are set on the grid, so the
			// rows it builds reflect them.
			_WebCellsPanel.Process();


			// Window settings are applied last. Exceptions is the same list object this class
			// exposes, so entries added to it before this call reach the window's render.
			oWindow.WindowsStatus = _STATUS_DATA; /// 執行狀態代碼	

			oWindow.UID_CODE = "UID02180A"; /// 作業代碼

			oWindow.Template = ""; /// 頁面範本 PR01100A.html

			oWindow.Trans = Trans;

			oWindow.Exceptions = this.Exceptions;

			oWindow.Render(objTextWriter); /// 頁面輸出

		}		



		#endregion




		#region Properties

		/// <summary>
		/// Replaces the entity as a whole; setValue, getValue and Render then work on the new
		/// instance. A null value makes setValue and getValue throw when they touch its members.
		/// </summary>
		public UID02180AE Entity

		{

		  get

		  {

			return _UID02180AEntity;

		  }

		  set

		  {

			  _UID02180AEntity = value;

		  }

		}



		/// <summary>

		/// 查詢條件的值

		/// </summary>

		public string ZZLookup

		{

			// Text of the lookup box. Render adds a grid filter only when this and ZZWebOption are
			// both non-empty.
			get

			{

				return _WebLookup.Text;

			}

			set

			{

				_WebLookup.Text = value;

			}

		}

		

		/// <summary>

		/// 查詢條件要以哪個欄位來建立

		/// </summary>

		public string ZZWebOption

		{

			// Column choice for the lookup. It can be a single column such as ZNREQTBM.REQ_CODE,
			// the value ZZLOOKUP_ANY_COLUMN, or a semicolon list, and Render treats each form
			// differently.
			get

			{

				return _WebOption.Text;

			}

			set

			{

				_WebOption.Text = value;

			}

		}

		

		/// <summary>

		/// 網頁在管理時區已快取的 連線使用者主面板物件

		/// </summary>

		public WebPanels ZZPanels

		{

			// OnInit replaces this with the panels built by dbTab, so a value set before OnInit is
			// lost. getValue and Render write into whichever object is current.
			get

			{

				return objWebPanels;

			}

			set

			{

				objWebPanels = value;

			}

		}



		/// <summary>
		/// OnInit overwrites this with ZZGeneral.DbName() before creating Trans from it.
		/// </summary>
		public string DbName

		{

			set

			{

				_DbName = value;

			}

			get

			{

				return _DbName;

			}	

		}



		/// <summary>
		/// Overwritten in OnInit from _STATUS_DATA. It selects the XLiveManagement block for
		/// LOGON_ID and LOGON_LANG and is passed to the converter and the window.
		/// </summary>
		public string ZZLiveBlock

		{

			set

			{

				_ZZLiveBlock = value;

			}

			get

			{

				return _ZZLiveBlock;

			}	

		}



		/// <summary>
		/// Set by OnInit from the live block; the access check for the security captions uses it.
		/// </summary>
		public string ZZLOGON_ID

		{

			set

			{

				_ZZLOGON_ID = value;

			}

			get

			{

				return _ZZLOGON_ID;

			}	

		}		

		public string ZZEventOpts

		{

			set

			{

				_ZZEventOpts = value;

			}

			get

			{

				return _ZZEventOpts;

			}	

		}



		/// <summary>
		/// Whatever value this holds when Render runs is written back into _STATUS_DATA and passed
		/// to the window and grid.
		/// </summary>
		public string ZZVIEW_STATUS_CODE

		{

			set

			{

				_ZZVIEW_STATUS_CODE = value;

			}

			get

			{

				return _ZZVIEW_STATUS_CODE;

			}	

		}



		public string ZZVIEW_STAGEU_CODE

		{

			set

			{

				_ZZVIEW_STAGEU_CODE = value;

			}

			get

			{

				return _ZZVIEW_STAGEU_CODE;

			}	

		}



		public string ZZEventStatus

		{

			set

			{

				_ZZEventStatus = value;

			}

			get

			{

				return _ZZEventStatus;

			}	

		}



		public string ZZEventStage

		{

			set

			{

				_ZZEventStage = value;

			}

			get

			{

				return _ZZEventStage;

			}	

		}



		public string ZZEventArgs

		{

			set

			{

				_ZZEventArgs = value;

			}

			get

			{

				return _ZZEventArgs;

			}	

		}



		/// <summary>
		/// Read from _STATUS_DATA in OnInit, with a fallback to the live block when empty, then
		/// passed to the window.
		/// </summary>
		public string LOGON_LANG

		{

			set

			{

				_LOGON_LANG = value;

			}

			get

			{

				return _LOGON_LANG;

			}	

		}

		

		public string ATVT_CODE

		{

			set

			{

				_ATVT_CODE = value;

			}

			get

			{

				return _ATVT_CODE;

			}	

		}



		/// <summary>
		/// Defaults to NONE. Render gives the toolbar and buttons the entity's DATA_STATUS_CODE, so
		/// setting this property does not change them.
		/// </summary>
		public string DATA_STATUS_CODE

		{

			set

			{

				_DATA_STATUS_CODE = value;

			}

			get

			{

				return _DATA_STATUS_CODE;

			}	

		}

		

		#endregion

	}

	

}
