/*
 * Drives one request for the UID02180A screen, sitting between the view object _UID02180AV and the
 * model _UID02180AM. OnInit first loads the view from the HTTP context and copies its database
 * name and event arguments. Process then opens a writable StreamContext, hands it to the model and
 * calls base.Process. Each handler passes the view's entity to the matching model method, commits
 * where it does so only when no exceptions came back, and puts the returned entity on the view
 * when it succeeds. Render pulls values back into the view and writes it. Any exception in Process
 * rolls the transaction back, and the transaction is closed in every case.
 */
namespace Ixlelin.UserPanel
{
    using Dot.StreamObject;
    using Ixlelin.Framework;
    using Ixlelin.Framework.Business;
    using Ixlelin.Framework.UI;
    using Ixlelin.Framework.Util;
    using System;
    using System.Web;
    using System.Web.UI;

    /// <summary>
    /// Logic Class : UID02180AUI.
    /// </summary>
    public class UID02180AUI : BaseAction
    {
        /// <summary>
        /// Used as the tag on every ZZTrace call in this class, so log lines from this screen can
        /// be filtered by it.
        /// </summary>
        private const string ZFILE_NAME = "UID02180AC";
		private const string IXLELIN_EDITION = "MIN";
        /// <summary>
        /// Shared by OnRetrieve and OnUserDef in the same request: each sets UDEF_CODE on it, and
        /// OnRetrieve also fills its Data entries before handing it to the model.
        /// </summary>
        private XEventArgs _XEventArgs = new XEventArgs();
        /// <summary>
        /// Receives the transaction and live block in Process and the logon id in OnInit; every
        /// handler delegates its data work to it.
        /// </summary>
        private UID02180AM _UID02180AM = new UID02180AM();
	    private WebLookup objWebLookup = new WebLookup();
		private WebOption objWebOption = new WebOption();
        private WebCellsPanel oWebWxfPanel = new WebCellsPanel();
		private ZZCaptions _Captions = new ZZCaptions();

        /// <summary>
        /// Holds the current entity, the panel state store, the event status and stage values, and
        /// the exception list shown to the user.
        /// </summary>
        UID02180AV _UID02180AV = new UID02180AV();

        /// <summary>
        /// This enent is executed at the first when browser sends a request of view.
        /// </summary>
        public override void OnRetrieve(string cDefined_Code)
        {
            // Sets the defined code before the branches, because the model's Retrieves call below
            // reads it from _XEventArgs.
            _XEventArgs.UDEF_CODE = cDefined_Code;
            // The entity comes from the view, so the PICKUP and ACTIVETAB branches change the
            // view's own instance when they set REQ_CODE. Any other code, such as "NEXT" from
            // OnDelete, sends this entity to the model unchanged.
            UID02180AE objEntity = _UID02180AV.Entity;
            if (cDefined_Code == "LOOKUP")
            {
            	// Three cases: an empty web option searches REQ_CODE; a specific column name
            	// searches that column; the marker ZZLOOKUP_ANY_COLUMN searches a built list of
            	// columns. Each case also saves the lookup text and column in the panel store so
            	// ACTIVETAB can restore them.
            	if(_UID02180AV.ZZWebOption != "")
                {
                    if (_UID02180AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02180AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02180AV.ZZWebOption;

                        _UID02180AV.ZZPanels["UID02180A", "lookup"] = _UID02180AV.ZZLookup;
                        _UID02180AV.ZZPanels["UID02180A", "column"] = _UID02180AV.ZZWebOption;
                    }
                    else
                    {
                        // Each entry is prefixed with ';', so the result starts with a separator,
                        // as in ";ZNREQTBM.REQ_CODE;ZNREQTBM.UID_CODE;...". It names all thirteen
                        // string-typed mapped columns of the entity and none of its DateTime, int
                        // or bool ones.
                        string cLookupColumn = "";
                        cLookupColumn += ";ZNREQTBM.REQ_CODE";
                        cLookupColumn += ";ZNREQTBM.UID_CODE";
                        cLookupColumn += ";ZNREQTBM.REQ_NAME01";
                        cLookupColumn += ";ZNREQTBM.REQ_NAME02";
                        cLookupColumn += ";ZNREQTBM.REQ_URL";
                        cLookupColumn += ";ZNREQTBM.REQ_OPT";
                        cLookupColumn += ";ZNREQTBM.START_TIME";
                        cLookupColumn += ";ZNREQTBM.TASK_REQ_TIME";
                        cLookupColumn += ";ZNREQTBM.START_CLASS";
                        cLookupColumn += ";ZNREQTBM.START_OPT15";
                        cLookupColumn += ";ZNREQTBM.REQ_RMKS";
                        cLookupColumn += ";ZNREQTBM.REQ_STATUS";
                        cLookupColumn += ";ZNREQTBM.REQ_USER";

                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02180AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cLookupColumn;

                        _UID02180AV.ZZPanels["UID02180A", "lookup"] = _UID02180AV.ZZLookup;
                        // Saves the marker, not the built column list, so restoring it in
                        // ACTIVETAB sends the flow back into this any-column branch.
                        _UID02180AV.ZZPanels["UID02180A", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else
                {
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02180AV.ZZLookup;
                    // With no column chosen, the lookup falls back to REQ_CODE for both the model
                    // call and the saved panel state.
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "REQ_CODE";

                    _UID02180AV.ZZPanels["UID02180A", "lookup"] = _UID02180AV.ZZLookup;
                    _UID02180AV.ZZPanels["UID02180A", "column"] = "REQ_CODE";
                }

            }
            else if (cDefined_Code == "PICKUP")
            {
                // Reads the event options as '|'-separated key '=' value pairs with Base64
                // decoding turned on, the same key=value form PK_DATA produces, and takes only the
                // REQ_CODE entry.
                Spliter objSpliter = new Spliter(_UID02180AV.ZZEventOpts);
                objSpliter.Separator = '|';
                objSpliter.Separatorb = '=';
                objSpliter.DecodeBase64 = true;
                objSpliter.Split();

                objEntity.REQ_CODE = objSpliter["REQ_CODE"];
            }
            else if (cDefined_Code == "ACTIVETAB")
            {
                // Restores the lookup text, column and stage from the panel store under the
                // "UID02180A" key, then reloads the row whose key was saved as XREQ_CODE.
                _UID02180AV.ZZLookup = _UID02180AV.ZZPanels["UID02180A", "lookup"];
                _UID02180AV.ZZWebOption = _UID02180AV.ZZPanels["UID02180A", "column"];
                _UID02180AV.ZZEventStage = _UID02180AV.ZZPanels["UID02180A", "stage"];

                oWebWxfPanel.VIEW_STATUS = _UID02180AV.ZZPanels.getVContexts("UID02180A", "view_status");

                objEntity.REQ_CODE = _UID02180AV.ZZPanels["UID02180A", "XREQ_CODE"];
            }

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
            // The model's DATA_STATUS_CODE and Exceptions on the result decide what the view
            // receives below.
            UID02180AE objResulted = _UID02180AM.Retrieves(_XEventArgs, objEntity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objResulted.DATA_STATUS_CODE);
            foreach (LogisticException e in objResulted.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - " + e.Logistic + " - " + e.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + objResulted.Exceptions.Count);
            ZZTrace.Debug(ZFILE_NAME, objResulted.REQ_CODE);

            // Both branches apply the same rule: the view's entity and view codes are replaced
            // only when the model reports "Verified". Otherwise the view keeps its previous
            // entity.
            if (cDefined_Code == "LOOKUP")
            {
				if(objResulted.DATA_STATUS_CODE == "Verified")
				{
					_UID02180AV.Entity = objResulted;

                    _UID02180AV.ZZVIEW_STATUS_CODE = _UID02180AV.ZZEventStatus;
                    _UID02180AV.ZZVIEW_STAGEU_CODE = _UID02180AV.ZZEventStage;
				}
            }
            else
            {
				if(objResulted.DATA_STATUS_CODE == "Verified")
				{
					_UID02180AV.Entity = objResulted;

                    _UID02180AV.ZZVIEW_STATUS_CODE = _UID02180AV.ZZEventStatus;
                    _UID02180AV.ZZVIEW_STAGEU_CODE = _UID02180AV.ZZEventStage;
				}
            }
            // Assigned on every path, so model errors reach the view even when the entity was not
            // replaced.
            _UID02180AV.Exceptions = objResulted.Exceptions;
        }

        /// <summary>
        /// This function is executed when recieve a Default request.
        /// </summary>
        public override void OnDefault()
        {
            // Commits and updates the view only when the model returned no exceptions. Otherwise
            // nothing is committed here, and the model's exceptions are still shown.
            UID02180AE objEntity
                = _UID02180AM.Default(_UID02180AV.Entity);

            if (objEntity.Exceptions.Count == 0)
            {
                this.Trans.Commit();

				_UID02180AV.Entity = objEntity;

                _UID02180AV.ZZVIEW_STATUS_CODE = _UID02180AV.ZZEventStatus;
                _UID02180AV.ZZVIEW_STAGEU_CODE = _UID02180AV.ZZEventStage;
            }

            _UID02180AV.Exceptions = objEntity.Exceptions;
        }

        /// <summary>
        /// This function is executed when recieve a Update request.
        /// </summary>
        public override void OnUpdate()
        {
            // Same commit-on-no-exceptions pattern as OnDefault, with the result traced first so
            // the status and every returned exception appear in the debug log.
            UID02180AE objEntity
                = _UID02180AM.Update(_UID02180AV.Entity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objEntity.DATA_STATUS_CODE);
            foreach (LogisticException e in objEntity.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - " + e.Logistic + " - " + e.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + objEntity.Exceptions.Count);

            if (objEntity.Exceptions.Count == 0)
            {
                this.Trans.Commit();

				_UID02180AV.Entity = objEntity;

                _UID02180AV.ZZVIEW_STATUS_CODE = _UID02180AV.ZZEventStatus;
                _UID02180AV.ZZVIEW_STAGEU_CODE = _UID02180AV.ZZEventStage;
            }

            _UID02180AV.Exceptions = objEntity.Exceptions;
        }

        /// <summary>
        /// This function is executed when recieve a AddNew request.
        /// </summary>
        public override void OnAddNew()
        {
            // Follows the same pattern as OnUpdate: trace the result, commit only when the
            // exception list is empty, then show that list.
            UID02180AE objEntity
                = _UID02180AM.AddNew(_UID02180AV.Entity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objEntity.DATA_STATUS_CODE);
            foreach (LogisticException e in objEntity.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - " + e.Logistic + " - " + e.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + objEntity.Exceptions.Count);

            if (objEntity.Exceptions.Count == 0)
            {
                this.Trans.Commit();

				_UID02180AV.Entity = objEntity;

                _UID02180AV.ZZVIEW_STATUS_CODE = _UID02180AV.ZZEventStatus;
                _UID02180AV.ZZVIEW_STAGEU_CODE = _UID02180AV.ZZEventStage;
            }

            _UID02180AV.Exceptions = objEntity.Exceptions;
        }

        /// <summary>
        /// This function is executed when recieve a Delete request.
        /// </summary>
        public override void OnDelete()
        {
            // After a clean delete it commits first and only then calls OnRetrieve("NEXT") on the
            // same transaction to load what the view shows next.
            UID02180AE objEntity
                = _UID02180AM.Delete(_UID02180AV.Entity);

            if (objEntity.Exceptions.Count == 0)
            {
                this.Trans.Commit();

                // OnRetrieve also overwrites _XEventArgs.UDEF_CODE and the view's Exceptions. The
                // line at the end of this method then replaces those exceptions with the delete's
                // empty list, so retrieve errors here are not shown.
                OnRetrieve("NEXT");

                _UID02180AV.ZZVIEW_STATUS_CODE = _UID02180AV.ZZEventStatus;
                _UID02180AV.ZZVIEW_STAGEU_CODE = _UID02180AV.ZZEventStage;
            }

            _UID02180AV.Exceptions = objEntity.Exceptions;
        }

        /// <summary>
        /// This function is exxecuted when recieve a userdefine request.
        /// </summary>
        public override void OnUserDef(string cAction_Code, string cDefined_Code)
        {
            // Packs the action code, defined code, current view status and sender name into the
            // shared event arguments for the model's UserDefine call.
            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            _XEventArgs.STATUS_CODE = _UID02180AV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02180A";

            UID02180AE objEntity = _UID02180AM.UserDefine(_XEventArgs, _UID02180AV.Entity);

            // Unlike the other write handlers, this one does not call Commit. It only updates the
            // view when the model returned no exceptions.
            if (objEntity.Exceptions.Count == 0)
            {
                _UID02180AV.Entity = objEntity;

                _UID02180AV.ZZVIEW_STATUS_CODE = _UID02180AV.ZZEventStatus;
                _UID02180AV.ZZVIEW_STAGEU_CODE = _UID02180AV.ZZEventStage;
                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }
            _UID02180AV.Exceptions = objEntity.Exceptions;
        }

        /// <summary>
        /// This function is executed every time of the user request.
        /// </summary>
        public override void Process()
        {
            try
            {
                // The transaction is created and handed to the model before base.Process, because
                // the handlers above use this.Trans and the model's Trans.
                this.Trans = new StreamContext(this.DbName);
                this.Trans.Writeable = true;

                _UID02180AM.Trans = this.Trans;
                _UID02180AM.ZZLiveBlock = _UID02180AV.ZZLiveBlock;
				_UID02180AM.Initialize();
				
				base.Process();

                ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (LogisticException ex)
            {
                // A LogisticException goes to the view as it is. A failed rollback is logged but
                // does not replace the original error.
                _UID02180AV.Exceptions.Add(ex);
                ZZTrace.Error(ZFILE_NAME, ex);
                try
                {
                    this.Trans.RollBack();
                }
                catch (Exception ex1)
                {
                    ZZTrace.Error(ZFILE_NAME, ex1);
                }
            }
            catch (Exception ex)
            {
                // Any other exception is wrapped as a LogisticException with the sender
                // "UID02180A", so the view shows its message. A failed rollback on this path is
                // ignored.
                _UID02180AV.Exceptions.Add(new LogisticException("UID02180A", "Error", ex.Message));
                ZZTrace.Error(ZFILE_NAME, ex);
                try
                {
                    this.Trans.RollBack();
                }
                catch (Exception)
                {

                }
            }
            finally
            {
                // Runs after success and after both catch paths, so the transaction is closed once
                // per request.
                this.Trans.Close();
                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }

        /// <summary>
        /// This function is executed at the begining of the event.
        /// </summary>
        public override void OnInit(HttpContext objHttpContext)
        {
            // The view must be initialized first: DbName, the event arguments, the view status and
            // the logon id are copied from it, and DbName is what Process opens the transaction
            // with.
            _UID02180AV.OnInit(objHttpContext);

            this.DbName = _UID02180AV.DbName;
            this.ZZEventArgs = _UID02180AV.ZZEventArgs;
            this.ZZVIEW_STATUS_CODE = _UID02180AV.ZZVIEW_STATUS_CODE;
            _UID02180AM.ZZLOGON_ID = _UID02180AV.ZZLOGON_ID;

            // Called last, after this action and the model have taken their values from the view.
            _UID02180AV.setValue();
        }

        /// <summary>
        /// This function is executed when browser
        /// requests a view render.
        /// </summary>
        public override void Render(HtmlTextWriter objTextWriter)
        {
            // getValue runs before Render so the view writes its current state to the response.
            _UID02180AV.getValue();
            _UID02180AV.Render(objTextWriter);
        }

    }
}
