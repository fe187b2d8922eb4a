/*
 * Holds one row of the ZNREQTBM table plus extra, unmapped state for the UID02180A screen. Each
 * property is a plain get/set over its own backing field, except PK_DATA, which is built on every
 * read. Properties tagged with AttributeMapping carry a table and column name. The status,
 * activity, security and audit properties carry none and travel only with the object. The UI class
 * passes this entity to its model and reads back DATA_STATUS_CODE and the Exceptions list to
 * decide whether the screen takes the result.
 */
namespace Ixlelin.UserPanel
{
    using Dot.StreamObject;
    using Ixlelin.Framework.Util;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Entity Object : UID02180AE.
    /// </summary>
    public class UID02180AE : EntityObject
    {
        //===========================================================================
        //== Declare & instantiate variable and object for contain a value.        ==
        //===========================================================================
        private string _REQ_CODE = "";
        /// <summary>
        /// Every string field except _DATA_STATUS_CODE starts as an empty string, so a new instance
        /// returns "" rather than null for any text column that was never set.
        /// </summary>
        private string _UID_CODE = "";
        private string _REQ_NAME01 = "";
        private string _REQ_NAME02 = "";
        private string _REQ_URL = "";
        private string _REQ_OPT = "";
        /// <summary>
        /// Has no initializer, so until it is assigned it holds default(DateTime), which is
        /// DateTime.MinValue; the time of day travels separately in the string START_TIME field.
        /// </summary>
        private DateTime _START_DATE;
        private string _START_TIME = "";
        /// <summary>
        /// Also starts at DateTime.MinValue when not set, with its time kept apart in the
        /// TASK_REQ_TIME string.
        /// </summary>
        private DateTime _TASK_REQ_DATE;
        private string _TASK_REQ_TIME = "";
        private string _START_CLASS = "";
        /// <summary>
        /// The option columns are not all one type: START_OPT13 is an int starting at 0,
        /// START_OPT01 to START_OPT12 are bools starting false, and START_OPT15 is a string.
        /// </summary>
        private int _START_OPT13 = 0;
        private bool _START_OPT01 = false;
        private bool _START_OPT02 = false;
        private bool _START_OPT03 = false;
        private bool _START_OPT04 = false;
        private bool _START_OPT05 = false;
        private bool _START_OPT06 = false;
        private bool _START_OPT07 = false;
        private bool _START_OPT08 = false;
        private bool _START_OPT09 = false;
        private bool _START_OPT10 = false;
        private bool _START_OPT11 = false;
        private bool _START_OPT12 = false;
        private string _START_OPT15 = "";
        private string _REQ_RMKS = "";
        /// <summary>
        /// Starts false like the numbered bool options and maps to its own column.
        /// </summary>
        private bool _START_BIT = false;
        private string _REQ_STATUS = "";
        private string _REQ_USER = "";
        /// <summary>
        /// A public field rather than a property, created empty for each instance, so callers can
        /// read Count and loop over it without a null check. The UI treats Count == 0 after a model
        /// call as success and copies this list to the view in every case.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();
        private string _DATA_ATVT_CODE = "";
        /// <summary>
        /// Starts as "Unproven", not empty. The UI takes a retrieved entity only when this equals
        /// "Verified", so an instance fails that check until something sets this value to
        /// "Verified".
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";
        private string _ATVT_CODE = "";
        private string _P_DATA = "";
        /// <summary>
        /// Each entity gets its own Wxf instance at construction. It has no column mapping, and its
        /// setter can replace it.
        /// </summary>
        private Wxf _Wxf = new Wxf();

        /// <summary>
        /// The six security codes, the right value and the four audit fields below carry no table
        /// mapping and start empty, except the right value.
        /// </summary>
        private string _USECURITY_CODE1 = "";
        private string _USECURITY_CODE2 = "";
        private string _USECURITY_CODE3 = "";
        private string _USECURITY_CODE4 = "";
        private string _USECURITY_CODE5 = "";
        private string _USECURITY_CODE6 = "";
        /// <summary>
        /// The only numeric field with a non-zero start: a new instance reports 50 until it is set.
        /// </summary>
        private int _USECURITY_RIGHT = 50;
        /// <summary>
        /// The add and change dates are kept as strings, unlike START_DATE and TASK_REQ_DATE, which
        /// are DateTime.
        /// </summary>
        private string _UZADD_DATE = "";
        private string _UZADD_USER = "";
        private string _UZCHG_DATE = "";
        private string _UZCHG_USER = "";

        //===========================================================================
        //== Implement the get/set method to accept/throw a variable value.        ==
        //===========================================================================
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="REQ_CODE" )]
        public string REQ_CODE
        { 
	    	// REQ_CODE identifies the row for the screen. PK_DATA encodes it, the PICKUP event
	    	// fills it from the event options, and the ACTIVETAB event restores it from the saved
	    	// panel state.
	    	get{ return _REQ_CODE; }
	        set{ _REQ_CODE = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="UID_CODE" )]
        public string UID_CODE
        { 
	    	get{ return _UID_CODE; }
	        set{ _UID_CODE = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="REQ_NAME01" )]
        public string REQ_NAME01
        { 
	    	get{ return _REQ_NAME01; }
	        set{ _REQ_NAME01 = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="REQ_NAME02" )]
        public string REQ_NAME02
        { 
	    	get{ return _REQ_NAME02; }
	        set{ _REQ_NAME02 = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="REQ_URL" )]
        public string REQ_URL
        { 
	    	get{ return _REQ_URL; }
	        set{ _REQ_URL = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="REQ_OPT" )]
        public string REQ_OPT
        { 
	    	get{ return _REQ_OPT; }
	        set{ _REQ_OPT = value; }
        }
        
        /// <summary>
        /// A DateTime column. An unset value reaches the mapper as DateTime.MinValue, not as null.
        /// </summary>
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="START_DATE" )]
        public DateTime START_DATE
        { 
	    	get{ return _START_DATE; }
	        set{ _START_DATE = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="START_TIME" )]
        public string START_TIME
        { 
	    	get{ return _START_TIME; }
	        set{ _START_TIME = value; }
        }
        
        /// <summary>
        /// DateTime column paired with the TASK_REQ_TIME string, the same way START_DATE pairs with
        /// START_TIME.
        /// </summary>
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="TASK_REQ_DATE" )]
        public DateTime TASK_REQ_DATE
        { 
	    	get{ return _TASK_REQ_DATE; }
	        set{ _TASK_REQ_DATE = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="TASK_REQ_TIME" )]
        public string TASK_REQ_TIME
        { 
	    	get{ return _TASK_REQ_TIME; }
	        set{ _TASK_REQ_TIME = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="START_CLASS" )]
        public string START_CLASS
        { 
	    	get{ return _START_CLASS; }
	        set{ _START_CLASS = value; }
        }
        
        /// <summary>
        /// Integer option column. It is left out of the UI's any-column lookup list, which names
        /// only the text columns.
        /// </summary>
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="START_OPT13" )]
        public int START_OPT13
        { 
	    	get{ return _START_OPT13; }
	        set{ _START_OPT13 = value; }
        }
        
        /// <summary>
        /// The twelve bool option columns, START_OPT01 to START_OPT12, follow this same pattern and
        /// all default to false.
        /// </summary>
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="START_OPT01" )]
        public bool START_OPT01
        { 
	    	get{ return _START_OPT01; }
	        set{ _START_OPT01 = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="START_OPT02" )]
        public bool START_OPT02
        { 
	    	get{ return _START_OPT02; }
	        set{ _START_OPT02 = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="START_OPT03" )]
        public bool START_OPT03
        { 
	    	get{ return _START_OPT03; }
	        set{ _START_OPT03 = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="START_OPT04" )]
        public bool START_OPT04
        { 
	    	get{ return _START_OPT04; }
	        set{ _START_OPT04 = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="START_OPT05" )]
        public bool START_OPT05
        { 
	    	get{ return _START_OPT05; }
	        set{ _START_OPT05 = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="START_OPT06" )]
        public bool START_OPT06
        { 
	    	get{ return _START_OPT06; }
	        set{ _START_OPT06 = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="START_OPT07" )]
        public bool START_OPT07
        { 
	    	get{ return _START_OPT07; }
	        set{ _START_OPT07 = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="START_OPT08" )]
        public bool START_OPT08
        { 
	    	get{ return _START_OPT08; }
	        set{ _START_OPT08 = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="START_OPT09" )]
        public bool START_OPT09
        { 
	    	get{ return _START_OPT09; }
	        set{ _START_OPT09 = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="START_OPT10" )]
        public bool START_OPT10
        { 
	    	get{ return _START_OPT10; }
	        set{ _START_OPT10 = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="START_OPT11" )]
        public bool START_OPT11
        { 
	    	get{ return _START_OPT11; }
	        set{ _START_OPT11 = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="START_OPT12" )]
        public bool START_OPT12
        { 
	    	get{ return _START_OPT12; }
	        set{ _START_OPT12 = value; }
        }
        
        /// <summary>
        /// The only string-typed START_OPT column, so it is the only option column included in the
        /// UI's any-column lookup list.
        /// </summary>
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="START_OPT15" )]
        public string START_OPT15
        { 
	    	get{ return _START_OPT15; }
	        set{ _START_OPT15 = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="REQ_RMKS" )]
        public string REQ_RMKS
        { 
	    	get{ return _REQ_RMKS; }
	        set{ _REQ_RMKS = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="START_BIT" )]
        public bool START_BIT
        { 
	    	get{ return _START_BIT; }
	        set{ _START_BIT = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="REQ_STATUS" )]
        public string REQ_STATUS
        { 
	    	get{ return _REQ_STATUS; }
	        set{ _REQ_STATUS = value; }
        }
        
        [AttributeMapping(TableName="ZNREQTBM",  ColumnName="REQ_USER" )]
        public string REQ_USER
        { 
	    	get{ return _REQ_USER; }
	        set{ _REQ_USER = value; }
        }
        
        /// <summary>
        /// The properties from here on carry no AttributeMapping, so no table column is named for
        /// them. DATA_STATUS_CODE is the one the UI reads after a retrieve to decide whether to
        /// show the result.
        /// </summary>
        public string DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }
        
        public string DATA_ATVT_CODE
        {
            get { return _DATA_ATVT_CODE; }
            set { _DATA_ATVT_CODE = value; }
        }

        public string ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }

        /// <summary>
        /// Plain string carried with the entity, starting empty and not tied to a column.
        /// </summary>
        public string P_DATA
        {
            get { return _P_DATA; }
            set { _P_DATA = value; }
        }

        /// <summary>
        /// Exposes the per-entity Wxf instance. If a caller assigns null, later reads return null.
        /// </summary>
        public Wxf Wxf
        {
            get { return _Wxf; }
            set { _Wxf = value; }
        }

        /// <summary>
        /// Read-only and recomputed on each read from the current REQ_CODE, so it always reflects
        /// the latest key. For example, REQ_CODE "R001" gives the Base64 form of the text
        /// "REQ_CODE=R001", and an empty key encodes "REQ_CODE=". The key=value shape matches what
        /// the UI's PICKUP branch splits on '=' with Base64 decoding turned on.
        /// </summary>
        public string PK_DATA
        {
            get { return ZZGeneral.Base64Encoder("REQ_CODE=" + REQ_CODE); }
        }

        public string USECURITY_CODE1
        {
            get { return _USECURITY_CODE1; }
            set { _USECURITY_CODE1 = value; }
        }

        public string USECURITY_CODE2
        {
            get { return _USECURITY_CODE2; }
            set { _USECURITY_CODE2 = value; }
        }

        public string USECURITY_CODE3
        {
            get { return _USECURITY_CODE3; }
            set { _USECURITY_CODE3 = value; }
        }

        public string USECURITY_CODE4
        {
            get { return _USECURITY_CODE4; }
            set { _USECURITY_CODE4 = value; }
        }

        public string USECURITY_CODE5
        {
            get { return _USECURITY_CODE5; }
            set { _USECURITY_CODE5 = value; }
        }

        public string USECURITY_CODE6
        {
            get { return _USECURITY_CODE6; }
            set { _USECURITY_CODE6 = value; }
        }

        /// <summary>
        /// Integer companion to the six security codes, reporting 50 on a fresh instance.
        /// </summary>
        public int USECURITY_RIGHT
        {
            get { return _USECURITY_RIGHT; }
            set { _USECURITY_RIGHT = value; }
        }

        /// <summary>
        /// The audit user and date properties are plain string pass-throughs with no mapping and no
        /// format checks.
        /// </summary>
        public string UZADD_DATE
        {
            get { return _UZADD_DATE; }
            set { _UZADD_DATE = value; }
        }

        public string UZADD_USER
        {
            get { return _UZADD_USER; }
            set { _UZADD_USER = value; }
        }

        public string UZCHG_DATE
        {
            get { return _UZCHG_DATE; }
            set { _UZCHG_DATE = value; }
        }

        public string UZCHG_USER
        {
            get { return _UZCHG_USER; }
            set { _UZCHG_USER = value; }
        }
    }
}
