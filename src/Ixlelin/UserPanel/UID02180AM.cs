/*
 * Reads, validates, creates, updates and deletes records in table ZNREQTBM, keyed by REQ_CODE, for
 * screen code UID02180A. Initialize copies the host's live block, transaction and logon id into
 * the helper objects, and those helpers get the transaction nowhere else, so it runs before the
 * other methods. AddNew and Update call Verify to check UID_CODE against ZUPRGHDM and REQ_USER
 * against ZNUSERTM, and they stop when Verify leaves any exception. Search fills a grid through
 * the named query QID02180A, while Retrieves moves one record at a time in REQ_CODE order. Most
 * failures are added to the entity's Exceptions list, but bad START_TIME or day-of-month values
 * are thrown.
 */
using System;
using System.Collections.Generic;
using System.Web;

using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Entity;

namespace Ixlelin.UserPanel
{
    public class UID02180AM : BLogic
    {
        /// <summary>
        /// Tag passed to ZZTrace.Debug so trace lines from Retrieves can be told apart.
        /// </summary>
        private const string ZFILE_NAME = "UID02180AM";
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// Scratch fields shared by Verify, Retrieves, Update and Delete. Each method builds new
        /// values before it uses them, so nothing carries over from one call to the next.
        /// </summary>
        private CriteriaRetrieve objRetrieveEntity;
        private List<EntityObject> objEntityContainer;
        private Condition objCondition;

        /// <summary>
        /// Supplies the per-field values used by Default. Its UID_CODE is set in the constructor
        /// and its transaction in Initialize.
        /// </summary>
        private ZZDefault objDefault = new ZZDefault();
        /// <summary>
        /// Row-level permission helper. TABLE_NAME is shared state: Initialize sets ZNREQTBM,
        /// Verify moves it to ZUPRGHDM or ZNUSERTM, and AddNew and Update set it back. Retrieves
        /// and Delete do not set it, so they use whatever table the last caller left.
        /// </summary>
        private ZZDataPermission _DataPermission = new ZZDataPermission();
        /// <summary>
        /// Checks per-screen action rights (ACCESS, ADDNEW, UPDATE, DELETE) before each public
        /// operation runs.
        /// </summary>
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        /// <summary>
        /// Source of the ZZOrderByAsc setting, which decides the REQ_CODE sort direction in
        /// Retrieves.
        /// </summary>
        private ZZSetting _Setting = new ZZSetting();
		/// <summary>
		/// Turns stored audit timestamps into the strings held in the entity's UZADD_DATE and
		/// UZCHG_DATE.
		/// </summary>
		private XConvert _Convert = new XConvert();

	    public UID02180AM()
        {
            // Ties default lookups to screen code UID02180A, which is the same code that the
            // permission checks and key prefix use.
            this.objDefault.UID_CODE = "UID02180A";
        }

        public void Initialize()
        {
            // Each helper needs the same transaction as this object, so their reads and writes go
            // through the caller's Trans.
            this.objDefault.ZZLiveBlock = this.ZZLiveBlock;
            this.objDefault.Trans = this.Trans;
            this.objDefault.ZZLOGON_ID = this.ZZLOGON_ID;

			this._Convert.ZZLiveBlock = this.ZZLiveBlock;
			this._Convert.Trans = this.Trans;

            this._DataPermission.ZZLiveBlock = this.ZZLiveBlock;
            this._DataPermission.Trans = this.Trans;
            this._DataPermission.TABLE_NAME = "ZNREQTBM";
            this._DataPermission.ZZLOGON_ID = this.ZZLOGON_ID;
            // Loads the caller's access rights for ZNREQTBM at setup. AddNew calls DataAccessRight
            // again because Verify changes TABLE_NAME in between.
            this._DataPermission.DataAccessRight();

            this._DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
            this._DocsPermission.Trans = this.Trans;

            this._Setting.ZZLOGON_ID = this.ZZLOGON_ID;
            this._Setting.Trans = this.Trans;
        }

        /// <summary>
        /// Checks each reference field on the entity and returns the same instance. A blank field
        /// is skipped without error, a value with no matching row or an unverified row adds
        /// DataNotFd, and a match overwrites the field with the stored value.
        /// </summary>
        public UID02180AE Verify(UID02180AE _Entity)
        {
            // Runs for every caller of Verify, so AddNew and Update both see a trimmed key. A null
            // REQ_CODE makes Trim throw before any lookup.
            _Entity.REQ_CODE = _Entity.REQ_CODE.Trim();
            
            // UID_CODE
				if (!Util.IsNullOrEmpty(_Entity.UID_CODE))
				{
                    objRetrieveEntity = new CriteriaRetrieve(typeof(ZUPRGHDMEntity));
                    // Only one row is needed, because any matching and verified row is enough to
                    // accept the code.
                    objRetrieveEntity.Top = 1;

                    objCondition = objRetrieveEntity.NewCondition();
                    objCondition.Equals("UID_CODE", _Entity.UID_CODE);

                    // The permission filter is applied to the lookup table, so a code the caller
                    // may not see counts as not found.
                    this._DataPermission.TABLE_NAME = "ZUPRGHDM";
                    this._DataPermission.AccessCondition(objCondition);

                    objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                    // Both a missing row and an unverified row give the same DataNotFd error, so
                    // callers cannot tell the two cases apart.
                    if (objEntityContainer.Count == 0)
                    {
						_Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataNotFd", _Entity.UID_CODE));
                    }
                    else
                    {
                        ZUPRGHDMEntity objDBEntity = (ZUPRGHDMEntity)objEntityContainer[0];
                        if (objDBEntity.Verified)
                        {
                            _Entity.UID_CODE = objDBEntity.UID_CODE;
                        }
                        else
                        {
                            _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataNotFd", _Entity.UID_CODE));
                        }
                    }
				}
            // REQ_USER
				if (!Util.IsNullOrEmpty(_Entity.REQ_USER))
				{
                    objRetrieveEntity = new CriteriaRetrieve(typeof(ZNUSERTMEntity));
                    objRetrieveEntity.Top = 1;

                    objCondition = objRetrieveEntity.NewCondition();
                    // REQ_USER is matched against LOGON_ID, and on success the stored LOGON_ID
                    // replaces the input.
                    objCondition.Equals("LOGON_ID", _Entity.REQ_USER);

                    this._DataPermission.TABLE_NAME = "ZNUSERTM";
                    this._DataPermission.AccessCondition(objCondition);

                    objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                    if (objEntityContainer.Count == 0)
                    {
						_Entity.Exceptions.Add(new LogisticException("REQ_USER", "DataNotFd", _Entity.REQ_USER));
                    }
                    else
                    {
                        ZNUSERTMEntity objDBEntity = (ZNUSERTMEntity)objEntityContainer[0];
                        if (objDBEntity.Verified)
                        {
                            _Entity.REQ_USER = objDBEntity.LOGON_ID;
                        }
                        else
                        {
                            _Entity.Exceptions.Add(new LogisticException("REQ_USER", "DataNotFd", _Entity.REQ_USER));
                        }
                    }
				}
			return _Entity;
        }

        /// <summary>
        /// Verifies every entity in order and returns a new list holding the same instances, which
        /// Verify has changed in place. Errors stay on each entity, and the loop does not stop
        /// early.
        /// </summary>
        public List<UID02180AE> Verify(List<UID02180AE> _Entitys)
        {
            List<UID02180AE> _Veried = new List<UID02180AE>();
            foreach (UID02180AE _Entity in _Entitys)
            {
                _Veried.Add(this.Verify(_Entity));
            }
            return _Veried;
        }

        /// <summary>
        /// Each field goes through objDefault.getDefault with its field name and current value, and
        /// the result replaces the field. REQ_CODE is defaulted here too, but AddNew later replaces
        /// it with a generated key.
        /// </summary>
        public UID02180AE Default(UID02180AE _Entity)
        {
            _Entity.REQ_CODE = objDefault.getDefault("REQ_CODE", _Entity.REQ_CODE);
            _Entity.UID_CODE = objDefault.getDefault("UID_CODE", _Entity.UID_CODE);
            _Entity.REQ_NAME01 = objDefault.getDefault("REQ_NAME01", _Entity.REQ_NAME01);
            _Entity.REQ_NAME02 = objDefault.getDefault("REQ_NAME02", _Entity.REQ_NAME02);
            _Entity.REQ_URL = objDefault.getDefault("REQ_URL", _Entity.REQ_URL);
            _Entity.REQ_OPT = objDefault.getDefault("REQ_OPT", _Entity.REQ_OPT);
            _Entity.START_DATE = objDefault.getDefault("START_DATE", _Entity.START_DATE);
            _Entity.START_TIME = objDefault.getDefault("START_TIME", _Entity.START_TIME);
            _Entity.TASK_REQ_DATE = objDefault.getDefault("TASK_REQ_DATE", _Entity.TASK_REQ_DATE);
            _Entity.TASK_REQ_TIME = objDefault.getDefault("TASK_REQ_TIME", _Entity.TASK_REQ_TIME);
            _Entity.START_CLASS = objDefault.getDefault("START_CLASS", _Entity.START_CLASS);
            _Entity.START_OPT13 = objDefault.getDefault("START_OPT13", _Entity.START_OPT13);
            _Entity.START_OPT01 = objDefault.getDefault("START_OPT01", _Entity.START_OPT01);
            _Entity.START_OPT02 = objDefault.getDefault("START_OPT02", _Entity.START_OPT02);
            _Entity.START_OPT03 = objDefault.getDefault("START_OPT03", _Entity.START_OPT03);
            _Entity.START_OPT04 = objDefault.getDefault("START_OPT04", _Entity.START_OPT04);
            _Entity.START_OPT05 = objDefault.getDefault("START_OPT05", _Entity.START_OPT05);
            _Entity.START_OPT06 = objDefault.getDefault("START_OPT06", _Entity.START_OPT06);
            _Entity.START_OPT07 = objDefault.getDefault("START_OPT07", _Entity.START_OPT07);
            _Entity.START_OPT08 = objDefault.getDefault("START_OPT08", _Entity.START_OPT08);
            _Entity.START_OPT09 = objDefault.getDefault("START_OPT09", _Entity.START_OPT09);
            _Entity.START_OPT10 = objDefault.getDefault("START_OPT10", _Entity.START_OPT10);
            _Entity.START_OPT11 = objDefault.getDefault("START_OPT11", _Entity.START_OPT11);
            _Entity.START_OPT12 = objDefault.getDefault("START_OPT12", _Entity.START_OPT12);
            _Entity.START_OPT15 = objDefault.getDefault("START_OPT15", _Entity.START_OPT15);
            _Entity.REQ_RMKS = objDefault.getDefault("REQ_RMKS", _Entity.REQ_RMKS);
            _Entity.START_BIT = objDefault.getDefault("START_BIT", _Entity.START_BIT);
            _Entity.REQ_STATUS = objDefault.getDefault("REQ_STATUS", _Entity.REQ_STATUS);
            _Entity.REQ_USER = objDefault.getDefault("REQ_USER", _Entity.REQ_USER);

			return _Entity;
        }

        /// <summary>
        /// Applies Default to each entity and returns a new list of the same instances in the same
        /// order.
        /// </summary>
        public List<UID02180AE> Default(List<UID02180AE> _Entitys)
        {
            List<UID02180AE> _Defaulted = new List<UID02180AE>();
            foreach (UID02180AE _Entity in _Entitys)
            {
                _Defaulted.Add(this.Default(_Entity));
            }
            return _Defaulted;
        }

        /// <summary>
        /// Runs the saved query QID02180A with up to three caller filters and writes the rows into
        /// a Wxf grid on the entity. Each grid row also gets a PK_DATA string built from its key
        /// columns.
        /// </summary>
        public UID02180AE Search(XEventArgs objEventArgs, UID02180AE _Entity)
        {
            // Without ACCESS rights, the entity comes back with NotAccessRight and no Wxf set.
            if (!this._DocsPermission.AccessRight("UID02180A", this.ZZLOGON_ID, "ACCESS"))
            {
				_Entity.Exceptions.Add(new LogisticException("UID02180A", "NotAccessRight", ""));
				return _Entity;
			}

            ZZSQLStatement QueryT0000 = new ZZSQLStatement();

            QueryT0000.Trans = this.Trans;
            QueryT0000.UID_CODE = "UID02180A";
            QueryT0000.ZZLiveBlock = this.ZZLiveBlock;
            // Asks for one row more than Top. For Top = 50, both the statement and the reader stop
            // at 51 rows.
            QueryT0000.Restrict = objEventArgs.Top + 1;

            QueryT0000.Process("QID02180A");

            ZZQLite oZZQLite = QueryT0000.oZZQLite;

            // Each filter is a T/V pair from the event data, numbered 1 to 3. Pairs are passed on
            // as they are, whatever their content.
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);

            // Make builds SQLStatement from the processed query and the added where clauses, so it
            // must run after all AddXWhereClause calls.
            oZZQLite.Make();

            QueryRows objQueryRows = new QueryRows(this.Trans);
            objQueryRows.CommandText = oZZQLite.SQLStatement;
            objQueryRows.Top = QueryT0000.Restrict;
            objQueryRows.Open();

		    // The grid's columns are declared from AttributeMappings before any row is added. Row
		    // values are later read by position in that same order.
		    Wxf wxf = new Wxf();
		    wxf.XDeclareStart();
		    
            foreach (AttributeMapping attributeMapping in oZZQLite.AttributeMappings)
            {
                wxf.XDeclare(attributeMapping);
            }
		    
            wxf.XDeclareFinal();

            string strPK_DATA;
		    
            // One ZZCOLUMN is reused for every cell. getDefault reloads its metadata for each
            // table and column before PK_COLUMN_BIT is read.
            ZZCOLUMN objZZCOLUMN = new ZZCOLUMN();
            objZZCOLUMN.Trans = this.Trans;
            while (!objQueryRows.EOF)
            {
                // Reset for each row so that key text does not leak from one row into the next.
                strPK_DATA = "";
                wxf.AddNew();
                int i = 0;
                foreach (AttributeMapping attributeMapping in oZZQLite.AttributeMappings)
                {
                    // Relies on the query's column order matching the AttributeMappings order,
                    // because the value is read by index i.
                    object oValue = objQueryRows[i];
                    wxf[attributeMapping.Name] = oValue;

                    objZZCOLUMN.getDefault(attributeMapping.TableName, attributeMapping.ColumnName);

                    if (objZZCOLUMN.PK_COLUMN_BIT)
                    {
				        // Key parts are each encoded and then joined with "|". For two key columns
				        // A = 1 and B = 2, the result is encoded "A=1", then "|", then encoded
				        // "B=2". A null value gives "A=" because C# concatenates null as empty.
				        if (strPK_DATA != "") strPK_DATA += "|";
				        strPK_DATA += ZZGeneral.Base64Encoder(attributeMapping.ColumnName + "=" + oValue);
                    }
                    ++i;
                }
    		    
                wxf.PK_DATA = strPK_DATA;
                // Update commits the row started by AddNew, and MoveNext then moves the reader
                // forward until EOF.
                wxf.Update();
                objQueryRows.MoveNext();
            }
            objQueryRows.Close();
		    
            _Entity.Wxf = wxf;
			return _Entity;
        }

        /// <summary>
        /// Loads at most one ZNREQTBM record into the entity. Which record depends on UDEF_CODE:
        /// first, last, next, previous, lookup, or exact key.
        /// </summary>
        public UID02180AE Retrieves(XEventArgs objEventArgs, UID02180AE _Entity)
        {
            if (!this._DocsPermission.AccessRight("UID02180A", this.ZZLOGON_ID, "ACCESS"))
            {
				_Entity.Exceptions.Add(new LogisticException("UID02180A", "NotAccessRight", ""));
				return _Entity;
			}

            // Top comes from the caller, but only the first returned row is ever copied.
            CriteriaRetrieve objCriteriaRetrieve = new CriteriaRetrieve(typeof(ZNREQTBMEntity));
            objCriteriaRetrieve.Top = objEventArgs.Top;
            // Stored in the shared field so that every branch below, and the permission filter
            // after the switch, add to the same condition.
            this.objCondition = objCriteriaRetrieve.NewCondition();

            // When true, REQ_CODE order is ascending, and every branch below flips its comparisons
            // and sort to match.
            bool _Asc = this._Setting.getBoolean("ZZOrderByAsc", "YES");

            switch (objEventArgs.UDEF_CODE)
            {
                case "FIRST":
                    objCriteriaRetrieve.OrderBy("REQ_CODE", _Asc);
                    break;

                // Sorting against the configured direction puts the last record first. For
                // example, with ascending order and codes R1..R9, R9 is returned.
                case "LAST":
                    objCriteriaRetrieve.OrderBy("REQ_CODE", !_Asc);
                    break;

                // Takes the first row strictly past the anchor. With ascending order and anchor
                // R5, the filter is REQ_CODE > R5 sorted ascending, giving R6.
                case "NEXT":
                    // P_DATA takes over from REQ_CODE as the anchor whenever it is not exactly "".
                    // A null P_DATA also takes the else branch.
                    if (_Entity.P_DATA == "")
                    {
                        if (_Asc)
                        {
                            this.objCondition.GreaterThan("REQ_CODE", _Entity.REQ_CODE);
                        }
                        else
                        {
                            this.objCondition.LessThan("REQ_CODE", _Entity.REQ_CODE);
                        }
                    }
                    else
                    {
                        if (_Asc)
                        {
                            this.objCondition.GreaterThan("REQ_CODE", _Entity.P_DATA);
                        }
                        else
                        {
                            this.objCondition.LessThan("REQ_CODE", _Entity.P_DATA);
                        }
                    }
                    objCriteriaRetrieve.OrderBy("REQ_CODE", _Asc);
                    break;

                // Takes the nearest row before the current one. With ascending order and current
                // R5, the filter is REQ_CODE < R5 sorted descending, giving R4.
                case "PREV":
                    if (_Asc)
                    {
                        this.objCondition.LessThan("REQ_CODE", _Entity.REQ_CODE);
                    }
                    else
                    {
                        this.objCondition.GreaterThan("REQ_CODE", _Entity.REQ_CODE);
                    }
                    objCriteriaRetrieve.OrderBy("REQ_CODE", !_Asc);
                    break;

                case "CANCEL":
                    objCriteriaRetrieve.OrderBy("REQ_CODE", _Asc);
                    break;

                case "LOOKUP":
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);

                    string _Columns = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                    string _LookupData = objEventArgs.Data["LOOKUP_DATA"];

                    // The appended ";" means Split always yields a final empty entry. For example,
                    // "A;B" becomes A, B and "", and "" is passed to Expression like the others.
                    _Columns += ";";

                    string[] _ColumnList = _Columns.Split(';');
                    for (int i = 0; i < _ColumnList.Length; i++)
                    {
                        string _Column = _ColumnList[i];
                        // The branch depends on how many entries objEventArgs.Data holds, not on
                        // how many columns were given. With more than one entry, each column gets
                        // its own sub-condition; otherwise each expression is added straight to
                        // the main condition.
                        if (objEventArgs.Data.Count > 1)
                        {
                            Condition objConditionA = this.objCondition.NewCondition();
                            objConditionA.Expression(_Column, _LookupData);
                        }
                        else
                        {
                            this.objCondition.Expression(_Column, _LookupData);
                        }
                    }
                    objCriteriaRetrieve.OrderBy("REQ_CODE", _Asc);
                    break;
                    
                case "ACTIVETAB":
                    //還原Browse，只顯示被Detail的那一筆
                    if (_Entity.REQ_CODE != "")
                    {
                        // With a blank REQ_CODE, no key filter is added, so the first row in sort
                        // order is returned.
                        this.objCondition.Equals("REQ_CODE", _Entity.REQ_CODE);
                    }
                    objCriteriaRetrieve.OrderBy("REQ_CODE", _Asc);
                    break;
                    
                default:
                    // Same rule as ACTIVETAB: a non-blank key selects that exact record, and a
                    // blank key falls back to the first row in order.
                    if (_Entity.REQ_CODE != "")
                    {
                        this.objCondition.Equals("REQ_CODE", _Entity.REQ_CODE);
                    }
                    objCriteriaRetrieve.OrderBy("REQ_CODE", _Asc);
                    break;
            }

			// Need to Verified DataPermission Access Condition !!
            this._DataPermission.AccessCondition(this.objCondition);
            
            // The data permission filter was added to the condition just before this retrieve, so
            // rows the caller may not see are never returned. It uses the table name currently
            // held by _DataPermission.
            List<ZNREQTBMEntity> _Entitys0000 = this.Trans.RetrieveEntitys<ZNREQTBMEntity>(objCriteriaRetrieve);
			
            ZZTrace.Debug(ZFILE_NAME, "...123456...[" + _Entitys0000.Count);
            
            // The empty result gives a different error per action: NEXT gives DataEOF, PREV gives
            // DataBOF, and FIRST or LAST gives DataBlank. Each of these returns at once without
            // touching other fields.
            if (_Entitys0000.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
            {
				_Entity.Exceptions.Add(new LogisticException("REQ_CODE", "DataEOF", "DataEOF"));
				return _Entity;
            }
            else if (_Entitys0000.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
            {
				// No earlier row exists, so DataBOF is reported and the entity is returned
				// unchanged.
				_Entity.Exceptions.Add(new LogisticException("REQ_CODE", "DataBOF", "DataBOF"));
				return _Entity;
            }
            else if (_Entitys0000.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
            {
				// An empty result for FIRST or LAST means the permitted rows are empty, not the
				// end of a walk, so DataBlank is used.
				_Entity.Exceptions.Add(new LogisticException("REQ_CODE", "DataBlank", "DataBlank"));
				return _Entity;
            }
            else if (_Entitys0000.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
            {
            }
            else if (_Entitys0000.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
            {
                //保持Detail
            }
            else if (_Entitys0000.Count == 0)
            {
                // For an empty result, only CANCEL marks the entity Verified. LOOKUP, ACTIVETAB
                // and other codes leave it as it was, with no error.
                if (objEventArgs.UDEF_CODE == "CANCEL")
                {
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
            }
            else
            {
                // Only the first row is used, because the sort direction chosen above puts the
                // wanted record first.
                ZNREQTBMEntity objDBEntity = _Entitys0000[0];

                // IXLELIN_DEBUG_LOG is reached through the type, so the flag is static and stays
                // on for later calls in the same process.
                ZZTrace.IXLELIN_DEBUG_LOG = true;
                
				_Entity.REQ_CODE = objDBEntity.REQ_CODE;
				_Entity.UID_CODE = objDBEntity.UID_CODE;
				_Entity.REQ_NAME01 = objDBEntity.REQ_NAME01;
				_Entity.REQ_NAME02 = objDBEntity.REQ_NAME02;
				_Entity.REQ_URL = objDBEntity.REQ_URL;
				_Entity.REQ_OPT = objDBEntity.REQ_OPT;
				_Entity.START_DATE = objDBEntity.START_DATE;
				_Entity.START_TIME = objDBEntity.START_TIME;
				_Entity.TASK_REQ_DATE = objDBEntity.TASK_REQ_DATE;
				_Entity.TASK_REQ_TIME = objDBEntity.TASK_REQ_TIME;
				_Entity.START_CLASS = objDBEntity.START_CLASS;
				_Entity.START_OPT13 = objDBEntity.START_OPT13;
				_Entity.START_OPT01 = objDBEntity.START_OPT01;
				_Entity.START_OPT02 = objDBEntity.START_OPT02;
				_Entity.START_OPT03 = objDBEntity.START_OPT03;
				_Entity.START_OPT04 = objDBEntity.START_OPT04;
				_Entity.START_OPT05 = objDBEntity.START_OPT05;
				_Entity.START_OPT06 = objDBEntity.START_OPT06;
				_Entity.START_OPT07 = objDBEntity.START_OPT07;
				_Entity.START_OPT08 = objDBEntity.START_OPT08;
				_Entity.START_OPT09 = objDBEntity.START_OPT09;
				_Entity.START_OPT10 = objDBEntity.START_OPT10;
				_Entity.START_OPT11 = objDBEntity.START_OPT11;
				_Entity.START_OPT12 = objDBEntity.START_OPT12;
				_Entity.START_OPT15 = objDBEntity.START_OPT15;
				_Entity.REQ_RMKS = objDBEntity.REQ_RMKS;
				_Entity.START_BIT = objDBEntity.START_BIT;
				_Entity.REQ_STATUS = objDBEntity.REQ_STATUS;
				_Entity.REQ_USER = objDBEntity.REQ_USER;

                // Audit and security values are copied to the U-prefixed display fields, with
                // timestamps turned into strings by _Convert.
                _Entity.UZADD_DATE = this._Convert.ToDateTimeString(objDBEntity.ZADD_DATE);
                _Entity.UZADD_USER = objDBEntity.ZADD_USER;
                _Entity.UZCHG_DATE = this._Convert.ToDateTimeString(objDBEntity.ZCHG_DATE);
                _Entity.UZCHG_USER = objDBEntity.ZCHG_USER;
                _Entity.USECURITY_CODE1 = objDBEntity.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2 = objDBEntity.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3 = objDBEntity.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4 = objDBEntity.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5 = objDBEntity.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6 = objDBEntity.ZSECURITY_CODE6;
                // Marks that the entity now mirrors a stored record.
                _Entity.DATA_STATUS_CODE = "Verified";
            }
            return _Entity;
        }

        /// <summary>
        /// Creates a new ZNREQTBM record under a generated key. Rights and Verify errors return
        /// through Exceptions, while bad START_TIME or day-of-month values throw.
        /// </summary>
        public UID02180AE AddNew(UID02180AE _Entity)
        {
            if (!this._DocsPermission.AccessRight("UID02180A", this.ZZLOGON_ID, "ADDNEW"))
            {
				_Entity.Exceptions.Add(new LogisticException("UID02180A", "NotAddnewRight", ""));
				return _Entity;
			}

            // ATVT_CODE records the action on the entity before Verify runs.
            _Entity.ATVT_CODE = "ADDNEW";
			
			// Verify's return value is the same instance it was given; its errors stop the insert
			// before a key is generated.
			_Entity = this.Verify(_Entity);
			if (_Entity.Exceptions.Count > 0)
			{
	            return _Entity;
			}
			
			ZNREQTBMEntity _DBEntity = new ZNREQTBMEntity ();

            // The key comes from ZZHDKeyLib with prefix UID02180A and replaces any REQ_CODE the
            // caller supplied.
            ZZHDKeyLib objZZHDKeyLib = new ZZHDKeyLib();
            objZZHDKeyLib.Trans = this.Trans;
            objZZHDKeyLib.PREFIX_CODE = "UID02180A";
            objZZHDKeyLib.Process();

            _Entity.REQ_CODE = objZZHDKeyLib.DT_NO;
            
            _DBEntity.REQ_CODE = _Entity.REQ_CODE;
            // Reads by key into _DBEntity. A verified result means the generated key is already
            // taken, so the insert stops with DataExist.
            this.Trans.RetrieveEntity(_DBEntity);
            if (_DBEntity.Verified)
            {
				_Entity.Exceptions.Add(new LogisticException("REQ_CODE", "DataExist", _Entity.REQ_CODE));
                return _Entity;
            }
			
            _DBEntity.ZADD_DATE = System.DateTime.Now;
            _DBEntity.ZADD_USER = this.ZZLOGON_ID;

            // Set back to ZNREQTBM because Verify left TABLE_NAME on a lookup table. The security
            // codes below must come from this table's rights.
            this._DataPermission.TABLE_NAME = "ZNREQTBM";
            this._DataPermission.DataAccessRight();
            _DBEntity.ZSECURITY_CODE1 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
            _DBEntity.ZSECURITY_CODE2 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
            _DBEntity.ZSECURITY_CODE3 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
            _DBEntity.ZSECURITY_CODE4 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
            _DBEntity.ZSECURITY_CODE5 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
            _DBEntity.ZSECURITY_CODE6 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
            _DBEntity.ZSECURITY_RIGHT = this._DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");

            // The display fields are filled before the time checks, so they are already set even
            // if a check below throws.
            _Entity.UZADD_DATE = this._Convert.ToDateTimeString(_DBEntity.ZADD_DATE);
            _Entity.UZADD_USER = _DBEntity.ZADD_USER;
            _Entity.UZCHG_DATE = this._Convert.ToDateTimeString(_DBEntity.ZCHG_DATE);
            _Entity.UZCHG_USER = _DBEntity.ZCHG_USER;
            _Entity.USECURITY_CODE1 = _DBEntity.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = _DBEntity.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = _DBEntity.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = _DBEntity.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = _DBEntity.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = _DBEntity.ZSECURITY_CODE6;
            
            if (_Entity.START_TIME == "")
            {
                // A blank START_TIME becomes "00:00". Otherwise the value must pass IsTime, and it
                // is then stored in FormatTime's form.
                _Entity.START_TIME = _Entity.START_TIME + "00:00";
            }
            else
            {
                if (ZZGeneral.IsTime(_Entity.START_TIME))
                {
                    _Entity.START_TIME = ZZGeneral.FormatTime(_Entity.START_TIME);
                }
                else
                {
                    // This is thrown rather than added to Exceptions, so callers must handle both
                    // kinds of failure.
                    throw new LogisticException("START_TIME", "Invalid", _Entity.START_TIME);
                }
            }

            if (_Entity.START_CLASS == "M")
            {
                // For START_CLASS "M", START_OPT13 must be between 0 and 31 inclusive. For
                // example, 31 and 0 pass, while 32 and -1 throw with field name DayOfMonth.
                if (_Entity.START_OPT13 > 31 || _Entity.START_OPT13 < 0)
                {
                    throw new LogisticException("DayOfMonth", "Invalid", _Entity.START_OPT13.ToString());
                }
            }


			_DBEntity.REQ_CODE = _Entity.REQ_CODE;
			_DBEntity.UID_CODE = _Entity.UID_CODE;
			_DBEntity.REQ_NAME01 = _Entity.REQ_NAME01;
			_DBEntity.REQ_NAME02 = _Entity.REQ_NAME02;
			_DBEntity.REQ_URL = _Entity.REQ_URL;
			_DBEntity.REQ_OPT = _Entity.REQ_OPT;
			_DBEntity.START_DATE = _Entity.START_DATE;
			_DBEntity.START_TIME = _Entity.START_TIME;
			_DBEntity.TASK_REQ_DATE = _Entity.TASK_REQ_DATE;
			_DBEntity.TASK_REQ_TIME = _Entity.TASK_REQ_TIME;
			_DBEntity.START_CLASS = _Entity.START_CLASS;
			_DBEntity.START_OPT13 = _Entity.START_OPT13;
			_DBEntity.START_OPT01 = _Entity.START_OPT01;
			_DBEntity.START_OPT02 = _Entity.START_OPT02;
			_DBEntity.START_OPT03 = _Entity.START_OPT03;
			_DBEntity.START_OPT04 = _Entity.START_OPT04;
			_DBEntity.START_OPT05 = _Entity.START_OPT05;
			_DBEntity.START_OPT06 = _Entity.START_OPT06;
			_DBEntity.START_OPT07 = _Entity.START_OPT07;
			_DBEntity.START_OPT08 = _Entity.START_OPT08;
			_DBEntity.START_OPT09 = _Entity.START_OPT09;
			_DBEntity.START_OPT10 = _Entity.START_OPT10;
			_DBEntity.START_OPT11 = _Entity.START_OPT11;
			_DBEntity.START_OPT12 = _Entity.START_OPT12;
			_DBEntity.START_OPT15 = _Entity.START_OPT15;
			_DBEntity.REQ_RMKS = _Entity.REQ_RMKS;
			_DBEntity.START_BIT = _Entity.START_BIT;
			_DBEntity.REQ_STATUS = _Entity.REQ_STATUS;
			_DBEntity.REQ_USER = _Entity.REQ_USER;

            // The row is saved only after every check above has passed.
            this.Trans.SaveChanges(_DBEntity);

            _Entity.DATA_STATUS_CODE = "Verified";
            return _Entity;
        }

        /// <summary>
        /// Overwrites the stored ZNREQTBM record that matches REQ_CODE, leaving its add-audit and
        /// security values untouched, and returns the entity refreshed from the saved row.
        /// </summary>
        public UID02180AE Update(UID02180AE _Entity)
        {
            if (!this._DocsPermission.AccessRight("UID02180A", this.ZZLOGON_ID, "UPDATE"))
            {
				_Entity.Exceptions.Add(new LogisticException("UID02180A", "NotUpdateRight", ""));
				return _Entity;
			}
            _Entity.ATVT_CODE = "UPDATE";
			
				// A blank key adds DataMiss but does not return yet. Verify still runs, and the
				// Exceptions check after it returns DataMiss together with any lookup errors.
				if (_Entity.REQ_CODE == "")
				{
					_Entity.Exceptions.Add(new LogisticException("REQ_CODE", "DataMiss", ""));
				}
			
			_Entity = this.Verify(_Entity);
			if (_Entity.Exceptions.Count > 0)
			{
	            return _Entity;
			}
			
            this.objRetrieveEntity = new CriteriaRetrieve(typeof(ZNREQTBMEntity));

            this.objCondition = objRetrieveEntity.NewCondition();
            this.objCondition.Equals("REQ_CODE", _Entity.REQ_CODE);
            this._DataPermission.TABLE_NAME = "ZNREQTBM";
            // TABLE_NAME is set back after Verify changed it, and UpdateCondition limits the match
            // to rows the caller may change.
            this._DataPermission.UpdateCondition(this.objCondition);
            
            // A null result and an unverified result both end with DataNotFd, so nothing is saved.
            EntityObject _DBEntity = this.Trans.RetrieveEntity(objRetrieveEntity);
            if (_DBEntity != null)
            {
                ZNREQTBMEntity objDBEntity = (ZNREQTBMEntity)_DBEntity;

                if (objDBEntity.Verified)
                {
                    // The change-audit fields are stamped on the loaded row. They reach storage
                    // only if the time and day checks below pass and SaveChanges runs.
                    objDBEntity.ZCHG_DATE = System.DateTime.Now;
                    objDBEntity.ZCHG_USER = this.ZZLOGON_ID;

                    // Same START_TIME and day-of-month rules as AddNew. For example, a blank time
                    // becomes "00:00" and a START_OPT13 of 40 under class "M" throws.
                    if (_Entity.START_TIME == "")
                    {
                        _Entity.START_TIME = _Entity.START_TIME + "00:00";
                    }
                    else
                    {
                        if (ZZGeneral.IsTime(_Entity.START_TIME))
                        {
                            _Entity.START_TIME = ZZGeneral.FormatTime(_Entity.START_TIME);
                        }
                        else
                        {
                            throw new LogisticException("START_TIME", "Invalid", _Entity.START_TIME);
                        }
                    }

                    if (_Entity.START_CLASS == "M")
                    {
                        if (_Entity.START_OPT13 > 31 || _Entity.START_OPT13 < 0)
                        {
                            throw new LogisticException("DayOfMonth", "Invalid", _Entity.START_OPT13.ToString());
                        }
                    }


					// REQ_CODE is written back unchanged, because the row was found by equality on
					// it.
					objDBEntity.REQ_CODE = _Entity.REQ_CODE;
					objDBEntity.UID_CODE = _Entity.UID_CODE;
					objDBEntity.REQ_NAME01 = _Entity.REQ_NAME01;
					objDBEntity.REQ_NAME02 = _Entity.REQ_NAME02;
					objDBEntity.REQ_URL = _Entity.REQ_URL;
					objDBEntity.REQ_OPT = _Entity.REQ_OPT;
					objDBEntity.START_DATE = _Entity.START_DATE;
					objDBEntity.START_TIME = _Entity.START_TIME;
					objDBEntity.TASK_REQ_DATE = _Entity.TASK_REQ_DATE;
					objDBEntity.TASK_REQ_TIME = _Entity.TASK_REQ_TIME;
					objDBEntity.START_CLASS = _Entity.START_CLASS;
					objDBEntity.START_OPT13 = _Entity.START_OPT13;
					objDBEntity.START_OPT01 = _Entity.START_OPT01;
					objDBEntity.START_OPT02 = _Entity.START_OPT02;
					objDBEntity.START_OPT03 = _Entity.START_OPT03;
					objDBEntity.START_OPT04 = _Entity.START_OPT04;
					objDBEntity.START_OPT05 = _Entity.START_OPT05;
					objDBEntity.START_OPT06 = _Entity.START_OPT06;
					objDBEntity.START_OPT07 = _Entity.START_OPT07;
					objDBEntity.START_OPT08 = _Entity.START_OPT08;
					objDBEntity.START_OPT09 = _Entity.START_OPT09;
					objDBEntity.START_OPT10 = _Entity.START_OPT10;
					objDBEntity.START_OPT11 = _Entity.START_OPT11;
					objDBEntity.START_OPT12 = _Entity.START_OPT12;
					objDBEntity.START_OPT15 = _Entity.START_OPT15;
					objDBEntity.REQ_RMKS = _Entity.REQ_RMKS;
					objDBEntity.START_BIT = _Entity.START_BIT;
					objDBEntity.REQ_STATUS = _Entity.REQ_STATUS;
					objDBEntity.REQ_USER = _Entity.REQ_USER;

                    this.Trans.SaveChanges(objDBEntity);

                    // The display fields are refreshed from the saved row, so the caller sees the
                    // original add user and date along with the new change stamp.
                    _Entity.UZADD_DATE = this._Convert.ToDateTimeString(objDBEntity.ZADD_DATE);
                    _Entity.UZADD_USER = objDBEntity.ZADD_USER;
                    _Entity.UZCHG_DATE = this._Convert.ToDateTimeString(objDBEntity.ZCHG_DATE);
                    _Entity.UZCHG_USER = objDBEntity.ZCHG_USER;
                    _Entity.USECURITY_CODE1 = objDBEntity.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = objDBEntity.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = objDBEntity.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = objDBEntity.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = objDBEntity.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = objDBEntity.ZSECURITY_CODE6;
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
                else
                {
					_Entity.Exceptions.Add(new LogisticException("REQ_CODE", "DataNotFd", ""));
                }
            }
            else
            {
				_Entity.Exceptions.Add(new LogisticException("REQ_CODE", "DataNotFd", ""));
            }
            return _Entity;
        }

        /// <summary>
        /// Removes the ZNREQTBM record that matches REQ_CODE, within the caller's delete
        /// permission. A successful delete leaves Exceptions and DATA_STATUS_CODE as they were.
        /// </summary>
        public UID02180AE Delete(UID02180AE _Entity)
        {
            if (!this._DocsPermission.AccessRight("UID02180A", this.ZZLOGON_ID, "DELETE"))
            {
				_Entity.Exceptions.Add(new LogisticException("UID02180A", "NotDeleteRight", ""));
				return _Entity;
			}
            _Entity.ATVT_CODE = "DELETE";
            
			
				// A blank key returns DataMiss at once. Delete does not call Verify, so REQ_CODE
				// is not trimmed here and is matched exactly as given.
				if (_Entity.REQ_CODE == "")
				{
					_Entity.Exceptions.Add(new LogisticException("REQ_CODE", "DataMiss", ""));
		            return _Entity;
				}
			
            this.objRetrieveEntity = new CriteriaRetrieve(typeof(ZNREQTBMEntity));

            this.objCondition = objRetrieveEntity.NewCondition();
            this.objCondition.Equals("REQ_CODE", _Entity.REQ_CODE);
            // TABLE_NAME is not set in this method, so DeleteCondition uses the table name
            // _DataPermission currently holds.
            this._DataPermission.DeleteCondition(this.objCondition);

            EntityObject _DBEntity = this.Trans.RetrieveEntity(objRetrieveEntity);
            if (_DBEntity != null)
            {
                // Only a verified row is deleted. An unverified row gives DataNotFd just like a
                // missing one.
                if (_DBEntity.Verified)
                {
                    this.Trans.DeleteEntity(_DBEntity);
                }
                else
                {
					_Entity.Exceptions.Add(new LogisticException("REQ_CODE", "DataNotFd", ""));
		            return _Entity;
                }
            }
            else
            {
				_Entity.Exceptions.Add(new LogisticException("REQ_CODE", "DataNotFd", ""));
            }
            return _Entity;
        }

		/// <summary>
		/// Handles custom events by returning the entity unchanged, whatever objEventArgs holds.
		/// </summary>
		public UID02180AE UserDefine(XEventArgs objEventArgs, UID02180AE _Entity)
		{
			return _Entity;
		}
    }
}
