/*
 * Turns SQL Server rows into model objects, runs the keyed lookups that produce those rows, and
 * also hands out document numbers, loads parameters and inserts device triggers. Each
 * Get..._FROM_DB mapper copies named columns from the reader's current row into a new model. Each
 * lookup builds a SELECT text, runs it through GlobalSession.DBSQL, advances the reader at most
 * once, passes that row to the matching mapper and closes the reader. The only shared state comes
 * from GlobalSession: the DBSQL wrapper, the company CO, the GSMSYSTEM flag that chooses between
 * GSM and POS tables, and the device and user stamped on new triggers. A mapper reads the current
 * row without advancing, so call it only after Read has returned true.
 */
using MeldaZa.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace MeldaZa.Controls
{
    /// <summary>
    /// Every member is static and the class has no fields, so nothing carries over between calls.
    /// All context comes from the arguments and from GlobalSession.
    /// </summary>
    public class DBUTILITY
    {
        #region "DBUTILITY"

        #region "FUNCTIONS"

        /// <summary>
        /// Builds a system user from the current row. The caller must already have called Read. The
        /// column names read here are what any query feeding this mapper must return.
        /// </summary>
        public static genSYSUSER GetSYSUSER_FROM_DB(SqlDataReader dataReader)
        {
            // The variable is assigned only after the whole object initializer finishes. If any
            // column read throws, the catch swallows it and this stays null, so a half-filled user
            // is never returned.
            genSYSUSER OBJ_SYSUSER = null;
            try
            {
                // A null reader returns null at once. This return leaves the try normally, so the
                // empty catch below plays no part.
                if (dataReader == null)
                {
                    return null;
                }
                OBJ_SYSUSER = new genSYSUSER
                {
                    RECID = Utils.DBInt(dataReader, "RECID"),
                    USERCODE = Utils.DBString(dataReader, "USERCODE"),
                    USERNAME = Utils.DBString(dataReader, "USERNAME"),
                    STATUS = Utils.DBString(dataReader, "STATUS"),
                    DEFCO = Utils.DBString(dataReader, "DEFCO"),
                    DEFBRANCH = Utils.DBString(dataReader, "DEFBRANCH")
                };

              
            }
            catch (Exception)
            {
            }

            // The same null comes back for a null reader and for a swallowed read failure, so
            // callers cannot tell the two apart.
            return OBJ_SYSUSER;
        }

        /// <summary>
        /// Expects store columns (RECID, CO, BRANCH, STATUS, CONAME) and branch columns (names,
        /// business and postal addresses, phone, fax, email, trading branch, category, type,
        /// website) in a single row. GetStore supplies that row by joining SYSBranch to the store
        /// table. As with the user mapper, any failing column gives null rather than a partial
        /// store.
        /// </summary>
        public static genVIPSTORE GetVIPSTORE_FROM_DB(SqlDataReader dataReader)
        {
            // Stays null until every property in the initializer below has been read.
            genVIPSTORE OBJ_VIPSTORE = null;
            try
            {
                if (dataReader == null)
                {
                    return null;
                }
                OBJ_VIPSTORE = new genVIPSTORE
                {
                    RECID = Utils.DBInt(dataReader, "RECID"),
                    CO = Utils.DBString(dataReader, "CO"),
                    BRANCH = Utils.DBString(dataReader, "BRANCH"),
                    STATUS = Utils.DBString(dataReader, "STATUS"), 
                    BRNAME = Utils.DBString(dataReader, "BRNAME"),       
                    CONAME = Utils.DBString(dataReader, "CONAME"),       
                    SHORTNAME = Utils.DBString(dataReader, "SHORTNAME"),       
                    BRBUSADDRESS1 = Utils.DBString(dataReader, "BRBUSADDRESS1"),       
                    BRBUSADDRESS2 = Utils.DBString(dataReader, "BRBUSADDRESS2"),       
                    BRBUSADDRESS3 = Utils.DBString(dataReader, "BRBUSADDRESS3"),       
                    BRBUSADDRESS4 = Utils.DBString(dataReader, "BRBUSADDRESS4"),       
                    BRPOSTADDRESS1 = Utils.DBString(dataReader, "BRPOSTADDRESS1"),      
                    BRPOSTADDRESS2 = Utils.DBString(dataReader, "BRPOSTADDRESS2"),       
                    BRPOSTADDRESS3 = Utils.DBString(dataReader, "BRPOSTADDRESS3"),       
                    BRPOSTADDRESS4 = Utils.DBString(dataReader, "BRPOSTADDRESS4"),       
                    BRTEL = Utils.DBString(dataReader, "BRTEL"),       
                    BRFAX = Utils.DBString(dataReader, "BRFAX"),       
                    BREMAIL = Utils.DBString(dataReader, "BREMAIL"),       
                    TRADINGBRANCH = Utils.DBString(dataReader, "TRADINGBRANCH"),       
                    BRANCHCATEGORY = Utils.DBString(dataReader, "BRANCHCATEGORY"),       
                    BRANCHTYPE = Utils.DBString(dataReader, "BRANCHTYPE"),       
                    BRWEBSITE = Utils.DBString(dataReader, "BRWEBSITE")       
                };


            }
            catch (Exception)
            {
            }

            // Returns either a fully mapped store or null.
            return OBJ_VIPSTORE;
        }

        /// <summary>
        /// Maps a stock master row. Only the key fields and the two description lines are read, so
        /// a query feeding it needs RECID, CO, BRANCH, STOCKCODE, LINKCODE, DESCRIPTION1 and
        /// DESCRIPTION2.
        /// </summary>
        public static genSTKMASTER GetSTKMASTER_FROM_DB(SqlDataReader dataReader)
        {
            // Stays null unless all seven columns are read without an exception.
            genSTKMASTER OBJ_STKMASTER = null;
            try
            {
                if (dataReader == null)
                {
                    return null;
                }
                OBJ_STKMASTER = new genSTKMASTER
                {
                    RECID = Utils.DBInt(dataReader, "RECID"),
                    CO = Utils.DBString(dataReader, "CO"),
                    BRANCH = Utils.DBString(dataReader, "BRANCH"),
                    STOCKCODE = Utils.DBString(dataReader, "STOCKCODE"),
                    LINKCODE = Utils.DBString(dataReader, "LINKCODE"),
                    DESCRIPTION1 = Utils.DBString(dataReader, "DESCRIPTION1"),
                    DESCRIPTION2 = Utils.DBString(dataReader, "DESCRIPTION2")
                };


            }
            catch (Exception)
            {
            }

            // Returns either the complete stock master or null, never a partial object.
            return OBJ_STKMASTER;
        }
        /// <summary>
        /// Maps a stock property row. PROPNO is read as an integer and the other columns as text,
        /// so GetSTKPROPERTY passes the number through SQLformat as an int.
        /// </summary>
        public static genSTKPROPERTY GetSTKPROPERTY_FROM_DB(SqlDataReader dataReader)
        {
            // Stays null on a null reader or on a failed column read, because the catch below is
            // empty.
            genSTKPROPERTY OBJ_STKPROPERTY = null;
            try
            {
                if (dataReader == null)
                {
                    return null;
                }
                OBJ_STKPROPERTY = new genSTKPROPERTY
                {
                    RECID = Utils.DBInt(dataReader, "RECID"),
                    CO = Utils.DBString(dataReader, "CO"),
                    PROPNO = Utils.DBInt(dataReader, "PROPNO"),
                    PROPCODE = Utils.DBString(dataReader, "PROPCODE"),
                    PROPDESCRIPTION = Utils.DBString(dataReader, "PROPDESCRIPTION")
                };


            }
            catch (Exception)
            {
            }

            // Returns the mapped property or null.
            return OBJ_STKPROPERTY;
        }

        /// <summary>
        /// Maps a department row. DEFGP is the only column in this file read with Utils.DBDecimal;
        /// every other non-integer field is read as text, including PRICEROUNDING.
        /// </summary>
        public static genSTKDEPT GetSTKDEPT_FROM_DB(SqlDataReader dataReader)
        {
            // Stays null unless every column is read, DEFGP included.
            genSTKDEPT OBJ_STKDEPT = null;
            try
            {
                if (dataReader == null)
                {
                    return null;
                }
                OBJ_STKDEPT = new genSTKDEPT
                {
                    RECID = Utils.DBInt(dataReader, "RECID"),
                    CO = Utils.DBString(dataReader, "CO"),
                    DEFGP = Utils.DBDecimal(dataReader, "DEFGP"),
                    DEPTCODE = Utils.DBString(dataReader, "DEPTCODE"),
                    DESCRIPTION = Utils.DBString(dataReader, "DESCRIPTION"),
                    PRICEROUNDING = Utils.DBString(dataReader, "PRICEROUNDING")
                };


            }
            catch (Exception)
            {
            }

            // Returns the department or null.
            return OBJ_STKDEPT;
        }

        /// <summary>
        /// Maps an app promotion row. It reads only the app id, the promotion code and its type,
        /// which are the same three values GetappPROMOTION filters on.
        /// </summary>
        public static appPROMOTION GetAPPPROMO_FROM_DB(SqlDataReader dataReader)
        {
            // Stays null when the reader is null or a column read throws.
            appPROMOTION OBJ_PROMOTION = null;
            try
            {
                if (dataReader == null)
                {
                    return null;
                }
                OBJ_PROMOTION = new appPROMOTION
                {
                    RECID = Utils.DBInt(dataReader, "RECID"),
                    APPID = Utils.DBString(dataReader, "APPID"),
                    PROMOTION = Utils.DBString(dataReader, "PROMOTION"),
                    PROMOTIONTYPE = Utils.DBString(dataReader, "PROMOTIONTYPE")
                };


            }
            catch (Exception)
            {
            }

            // Returns the promotion or null.
            return OBJ_PROMOTION;
        }

        /// <summary>
        /// Maps an APPWIDGETLIST row. MAX_ITEMS and LINE are integers; LAYOUT, DISPLAY, VIEW_MORE,
        /// TYPE and PAGE stay as text.
        /// </summary>
        public static AppWidget GetAppWidget_FROM_DB(SqlDataReader dataReader)
        {
            // Stays null unless every widget column is read.
            AppWidget OBJ_WIDGET = null;
            try
            {
                if (dataReader == null)
                {
                    return null;
                }
                // APPID is filled from the column named APP, not APPID. Both widget lookups select
                // T0.[APP] for this reason, and any new query feeding this mapper must do the
                // same.
                OBJ_WIDGET = new AppWidget
                {
                    RECID = Utils.DBInt(dataReader, "RECID"),
                    APPID = Utils.DBString(dataReader, "APP"),
                    LAYOUT = Utils.DBString(dataReader, "LAYOUT"),
                    DESCRIPTION = Utils.DBString(dataReader, "DESCRIPTION"),
                    VIEW_MORE = Utils.DBString(dataReader, "VIEW_MORE"),
                    DISPLAY = Utils.DBString(dataReader, "DISPLAY"),
                    TYPE = Utils.DBString(dataReader, "TYPE"),
                    PAGE = Utils.DBString(dataReader, "PAGE"),
                    MAX_ITEMS = Utils.DBInt(dataReader, "MAX_ITEMS"),
                    LINE = Utils.DBInt(dataReader, "LINE")
                };


            }
            catch (Exception)
            {
            }

            // Returns the widget or null.
            return OBJ_WIDGET;
        }

        /// <summary>
        /// Maps a banner row. FROMDATE and TODATE are kept as strings exactly as the database
        /// returns them, so no date parsing or range checking happens here.
        /// </summary>
        public static appBanner GetAPPBANNER_FROM_DB(SqlDataReader dataReader)
        {
            // Stays null on a null reader or any failed column read.
            appBanner OBJ_BANNER = null;
            try
            {
                if (dataReader == null)
                {
                    return null;
                }
                OBJ_BANNER = new appBanner
                {
                    RECID = Utils.DBInt(dataReader, "RECID"),
                    APPID = Utils.DBString(dataReader, "APPID"),
                    CODE = Utils.DBString(dataReader, "CODE"),
                    DESCRIPTION = Utils.DBString(dataReader, "DESCRIPTION"),
                    FROMDATE = Utils.DBString(dataReader, "FROMDATE"),
                    TODATE = Utils.DBString(dataReader, "TODATE"),
                    STATUS = Utils.DBString(dataReader, "STATUS")
                };


            }
            catch (Exception)
            {
            }

            // Returns the banner or null.
            return OBJ_BANNER;
        }

        /// <summary>
        /// Maps a category row by the generic names CODE and PARENT. GetSTKCATEGORY aliases each
        /// depth's own columns to these names, which lets one mapper serve all five category
        /// tables.
        /// </summary>
        public static genSTKCATEGORY GetSTKCATEGORY_FROM_DB(SqlDataReader dataReader)
        {
            // Stays null on a null reader or any failed read.
            genSTKCATEGORY OBJ_CATEGORY = null;
            try
            {
                if (dataReader == null)
                {
                    return null;
                }
                OBJ_CATEGORY = new genSTKCATEGORY
                {
                    RECID = Utils.DBInt(dataReader, "RECID"),
                    CO = Utils.DBString(dataReader, "CO"),
                    CODE = Utils.DBString(dataReader, "CODE"),
                    DESCRIPTION = Utils.DBString(dataReader, "DESCRIPTION"),
                    PARENT = Utils.DBString(dataReader, "PARENT")
                };


            }
            catch (Exception)
            {
            }

            // Returns the category or null.
            return OBJ_CATEGORY;
        }

        /// <summary>
        /// Maps a news row. NEWSDATE and NEWSTIME come back as two separate text fields and are not
        /// combined or parsed.
        /// </summary>
        public static appNEWS GetAPPNEWS_FROM_DB(SqlDataReader dataReader)
        {
            // Stays null unless all news columns are read.
            appNEWS OBJ_NEWS = null;
            try
            {
                if (dataReader == null)
                {
                    return null;
                }
                OBJ_NEWS = new appNEWS
                {
                    RECID = Utils.DBInt(dataReader, "RECID"),
                    CODE = Utils.DBString(dataReader, "CODE"),
                    TITLE = Utils.DBString(dataReader, "TITLE"),
                    AUTHOR = Utils.DBString(dataReader, "AUTHOR"),
                    BODY = Utils.DBString(dataReader, "BODY"),
                    SUMMARY = Utils.DBString(dataReader, "SUMMARY"),
                    NEWSDATE = Utils.DBString(dataReader, "NEWSDATE"),
                    NEWSTIME = Utils.DBString(dataReader, "NEWSTIME")
                };


            }
            catch (Exception)
            {
            }

            // Returns the news item or null.
            return OBJ_NEWS;
        }

        /// <summary>
        /// Maps a competition row. ENTRY_POINTS is the only integer besides RECID. The date range
        /// and status are left as text for the caller to interpret.
        /// </summary>
        public static genVIPCompetition GetVIPCOMPETITION_FROM_DB(SqlDataReader dataReader)
        {
            // Stays null on a null reader or a swallowed read failure.
            genVIPCompetition OBJ_COMPETITION = null;
            try
            {
                if (dataReader == null)
                {
                    return null;
                }
                OBJ_COMPETITION = new genVIPCompetition
                {
                    RECID = Utils.DBInt(dataReader, "RECID"),
                    CODE = Utils.DBString(dataReader, "CODE"),
                    TITLE = Utils.DBString(dataReader, "TITLE"),
                    ENTRY_POINTS = Utils.DBInt(dataReader, "ENTRY_POINTS"),
                    DESCRIPTION = Utils.DBString(dataReader, "DESCRIPTION"),
                    SUMMARY = Utils.DBString(dataReader, "SUMMARY"),
                    FROMDATE = Utils.DBString(dataReader, "FROMDATE"),
                    TODATE = Utils.DBString(dataReader, "TODATE"),
                    STATUS = Utils.DBString(dataReader, "STATUS")
                };


            }
            catch (Exception)
            {
            }

            // Returns the competition or null.
            return OBJ_COMPETITION;
        }

        /// <summary>
        /// Maps a competition entry row. VIPNO, ENTRYNO and POINTS are read as integers, and
        /// ENTRYDATE and ENTRYTIME as text.
        /// </summary>
        public static genVIPCompetitionEntry GetVIPCOMPETITION_ENTRY_FROM_DB(SqlDataReader dataReader)
        {
            // Stays null unless every entry column is read.
            genVIPCompetitionEntry OBJ_COMPETITION = null;
            try
            {
                if (dataReader == null)
                {
                    return null;
                }
                OBJ_COMPETITION = new genVIPCompetitionEntry
                {
                    RECID = Utils.DBInt(dataReader, "RECID"),
                    COMPETITION_CODE = Utils.DBString(dataReader, "COMPETITION_CODE"),
                    VIPNO = Utils.DBInt(dataReader, "VIPNO"),
                    ENTRYNO = Utils.DBInt(dataReader, "ENTRYNO"),
                    POINTS = Utils.DBInt(dataReader, "POINTS"),
                    ENTRYDATE = Utils.DBString(dataReader, "ENTRYDATE"),
                    ENTRYTIME = Utils.DBString(dataReader, "ENTRYTIME")
                };


            }
            catch (Exception)
            {
            }

            // Returns the entry or null.
            return OBJ_COMPETITION;
        }

        /// <summary>
        /// Maps a progress row. LEVEL, MAXLEVEL and SEQNO are integers, and both GSM and POS
        /// progress tables must return these names.
        /// </summary>
        public static genVIPProgress GetVIPPROGRESS_FROM_DB(SqlDataReader dataReader)
        {
            // Stays null on a null reader or a failed column read.
            genVIPProgress OBJ_PROGRESS = null;
            try
            {
                if (dataReader == null)
                {
                    return null;
                }
                OBJ_PROGRESS = new genVIPProgress
                {
                    RECID = Utils.DBInt(dataReader, "RECID"),
                    CODE = Utils.DBString(dataReader, "CODE"),
                    CO = Utils.DBString(dataReader, "CO"),
                    LEVEL = Utils.DBInt(dataReader, "LEVEL"),
                    MAXLEVEL = Utils.DBInt(dataReader, "MAXLEVEL"),
                    SEQNO = Utils.DBInt(dataReader, "SEQNO"),
                    DESCRIPTION = Utils.DBString(dataReader, "DESCRIPTION")
                };


            }
            catch (Exception)
            {
            }

            // Returns the progress record or null.
            return OBJ_PROGRESS;
        }
        /// <summary>
        /// Maps a progress sub row. It reads the same fields as the progress mapper except MAXLEVEL
        /// and SEQNO. SUBCODE is not read into the object, even though the lookup filters on it.
        /// </summary>
        public static genVIPProgressSub GetVIPPROGRESS_SUB_FROM_DB(SqlDataReader dataReader)
        {
            // Stays null unless every listed column is read.
            genVIPProgressSub OBJ_PROGRESS = null;
            try
            {
                if (dataReader == null)
                {
                    return null;
                }
                OBJ_PROGRESS = new genVIPProgressSub
                {

                    RECID = Utils.DBInt(dataReader, "RECID"),
                    CODE = Utils.DBString(dataReader, "CODE"),
                    CO = Utils.DBString(dataReader, "CO"),
                    LEVEL = Utils.DBInt(dataReader, "LEVEL"),
                    DESCRIPTION = Utils.DBString(dataReader, "DESCRIPTION")
                };


            }
            catch (Exception)
            {
            }

            // Returns the sub record or null.
            return OBJ_PROGRESS;
        }

        /// <summary>
        /// Maps a CPR header row. The upper-case columns PRICERULE, STATUS and VIPPROGRESSLEVEL go
        /// to the mixed-case properties PriceRule, Status and VIPProgressLevel. SCALE stays text.
        /// </summary>
        public static genSTKCPRHDR GetSTKCPRHDR_FROM_DB(SqlDataReader dataReader)
        {
            // Stays null on a null reader or any failed column read.
            genSTKCPRHDR OBJ_CPR = null;
            try
            {
                if (dataReader == null)
                {
                    return null;
                }
                OBJ_CPR = new genSTKCPRHDR
                {
                    RECID = Utils.DBInt(dataReader, "RECID"),
                    BRANCH = Utils.DBString(dataReader, "BRANCH"),
                    CO = Utils.DBString(dataReader, "CO"),          
                    CPRNO = Utils.DBString(dataReader, "CPRNO"),
                    DESCRIPTION = Utils.DBString(dataReader, "DESCRIPTION"),
                    FROMDATE = Utils.DBString(dataReader, "FROMDATE"),
                    TODATE = Utils.DBString(dataReader, "TODATE"),
                    CPRTYPE = Utils.DBString(dataReader, "CPRTYPE"),
                    SCALE = Utils.DBString(dataReader, "SCALE"),
                    PriceRule = Utils.DBString(dataReader, "PRICERULE"),
                    Status = Utils.DBString(dataReader, "STATUS"),
                    VIPProgressLevel = Utils.DBString(dataReader, "VIPPROGRESSLEVEL")
                };


            }
            catch (Exception)
            {
            }

            // Returns the CPR header or null.
            return OBJ_CPR;
        }

        /// <summary>
        /// Maps a variable-promotion header row. VARPROMNO and VARPROMTYPE go to VarPromNo and
        /// VarPromType, and VIPPROGRESSLEVEL is kept as text.
        /// </summary>
        public static genSTKVARPROMHDR GetSTKVARPROMHDR_FROM_DB(SqlDataReader dataReader)
        {
            // Stays null unless every header column is read.
            genSTKVARPROMHDR OBJ_PROMO = null;
            try
            {
                if (dataReader == null)
                {
                    return null;
                }
                OBJ_PROMO = new genSTKVARPROMHDR
                {
                    RECID = Utils.DBInt(dataReader, "RECID"),
                    BRANCH = Utils.DBString(dataReader, "BRANCH"),
                    CO = Utils.DBString(dataReader, "CO"),
                    VarPromNo = Utils.DBString(dataReader, "VARPROMNO"),
                    DESCRIPTION = Utils.DBString(dataReader, "DESCRIPTION"),
                    FROMDATE = Utils.DBString(dataReader, "FROMDATE"),
                    TODATE = Utils.DBString(dataReader, "TODATE"),
                    VarPromType = Utils.DBString(dataReader, "VARPROMTYPE"),
                    Status = Utils.DBString(dataReader, "STATUS"),
                    VIPProgressLevel = Utils.DBString(dataReader, "VIPPROGRESSLEVEL")
                };


            }
            catch (Exception)
            {
            }

            // Returns the promotion header or null.
            return OBJ_PROMO;
        }
        /// <summary>
        /// Maps a VIP reward header row. VRTYPE and SOURCE go to VRType and Source. Unlike the
        /// other two headers, no STATUS column is read.
        /// </summary>
        public static genVIPREWARDHDR GetVIPREWARDHDR_FROM_DB(SqlDataReader dataReader)
        {
            // Stays null on a null reader or any failed read.
            genVIPREWARDHDR OBJ_PROMO = null;
            try
            {
                if (dataReader == null)
                {
                    return null;
                }
                OBJ_PROMO = new genVIPREWARDHDR
                {
                    RECID = Utils.DBInt(dataReader, "RECID"),
                    BRANCH = Utils.DBString(dataReader, "BRANCH"),
                    CO = Utils.DBString(dataReader, "CO"),
                    VIPRewardCode = Utils.DBString(dataReader, "VIPREWARDCODE"),
                    DESCRIPTION = Utils.DBString(dataReader, "DESCRIPTION"),
                    FROMDATE = Utils.DBString(dataReader, "FROMDATE"),
                    TODATE = Utils.DBString(dataReader, "TODATE"),
                    VRType = Utils.DBString(dataReader, "VRTYPE"),
                    Source = Utils.DBString(dataReader, "SOURCE"),
                    VIPProgressLevel = Utils.DBString(dataReader, "VIPPROGRESSLEVEL")
                };


            }
            catch (Exception)
            {
            }

            // Returns the reward header or null.
            return OBJ_PROMO;
        }
        /// <summary>
        /// Maps an app device row. INSTALL_DTO is kept as text. The USER column that GetAppDevice
        /// selects is not read here.
        /// </summary>
        public static genAppDevice GetAPPDEVICE_FROM_DB(SqlDataReader dataReader)
        {
            // Stays null unless every device column is read.
            genAppDevice OBJ_UDID = null;
            try
            {
                if (dataReader == null)
                {
                    return null;
                }
                OBJ_UDID = new genAppDevice
                {
                    RECID = Utils.DBInt(dataReader, "RECID"),
                    APPID = Utils.DBString(dataReader, "APPID"),
                    CO = Utils.DBString(dataReader, "CO"),
                    DEVICE_ID = Utils.DBString(dataReader, "DEVICE_ID"),
                    DEVICE_NAME = Utils.DBString(dataReader, "DEVICE_NAME"),
                    DEVICE_PLATFORM = Utils.DBString(dataReader, "DEVICE_PLATFORM"),
                    INSTALL_DTO = Utils.DBString(dataReader, "INSTALL_DTO")
                };


            }
            catch (Exception)
            {
            }

            // Returns the device or null.
            return OBJ_UDID;
        }
        /// <summary>
        /// Maps an appDevicesTriggers row, covering the request side (REQ_*), the response side
        /// (RES_*) and the ten PARAM columns. The USER column is not read into the object.
        /// </summary>
        public static genAppTrigger GetAPTRIGGER_FROM_DB(SqlDataReader dataReader)
        {
            // Stays null unless all trigger columns, the ten PARAM columns included, are read
            // without error.
            genAppTrigger OBJ_TRIGGER = null;
            try
            {
                if (dataReader == null)
                {
                    return null;
                }
                OBJ_TRIGGER = new genAppTrigger
                {
                    RECID = Utils.DBInt(dataReader, "RECID"),
                    APPID = Utils.DBString(dataReader, "APPID"),
                    CO = Utils.DBString(dataReader, "CO"),
                    DEVICE_ID = Utils.DBString(dataReader, "DEVICE_ID"),
                    ACTION = Utils.DBString(dataReader, "ACTION"),
                    ACTION_TYPE = Utils.DBString(dataReader, "ACTION_TYPE"),
                    STATUS = Utils.DBString(dataReader, "STATUS"),
                    DETAILS = Utils.DBString(dataReader, "DETAILS"),
                    PARAM1 = Utils.DBString(dataReader, "PARAM1"),
                    PARAM2 = Utils.DBString(dataReader, "PARAM2"),
                    PARAM3 = Utils.DBString(dataReader, "PARAM3"),
                    PARAM4 = Utils.DBString(dataReader, "PARAM4"),
                    PARAM5 = Utils.DBString(dataReader, "PARAM5"),
                    PARAM6 = Utils.DBString(dataReader, "PARAM6"),
                    PARAM7 = Utils.DBString(dataReader, "PARAM7"),
                    PARAM8 = Utils.DBString(dataReader, "PARAM8"),
                    PARAM9 = Utils.DBString(dataReader, "PARAM9"),
                    PARAM10 = Utils.DBString(dataReader, "PARAM10"),
                    REQ_DATE = Utils.DBString(dataReader, "REQ_DATE"),
                    REQ_TIME = Utils.DBString(dataReader, "REQ_TIME"),
                    REQ_DEVICE = Utils.DBString(dataReader, "REQ_DEVICE"),
                    REQ_USER = Utils.DBString(dataReader, "REQ_USER"),
                    RES_DATE = Utils.DBString(dataReader, "RES_DATE"),
                    RES_TIME = Utils.DBString(dataReader, "RES_TIME"),
                    RES_DEVICE = Utils.DBString(dataReader, "RES_DEVICE"),
                    RES_USER = Utils.DBString(dataReader, "RES_USER"),
                    RES_CODE = Utils.DBString(dataReader, "RES_CODE"),
                    RES_MSG = Utils.DBString(dataReader, "RES_MSG")
                };


            }
            catch (Exception)
            {
            }

            // Returns the trigger or null.
            return OBJ_TRIGGER;
        }

        /// <summary>
        /// Hands out the next document number for a company, branch, module and transaction type.
        /// It returns the number as text, or "" when txtp is longer than 6 characters, when the
        /// lookup throws or when no number above zero could be had.
        /// </summary>
        public static string GenerateDocNo(string co, string branch,string mod, string txtp,int tempnum=10000)
        {
            string numberstr = "";
            string PREFIX = "";
            string SUFFIX = "";
            // Minus one marks that no number has been obtained yet. Every later check treats any
            // value not above zero as missing.
            long number = -1;
            try
            {
                // Six characters is the longest txtp accepted, so a six-letter code passes and a
                // seven-letter one returns "" without touching the database. A null txtp throws
                // here and ends in the catch, which also gives "".
                if (txtp.Length > 6)
                {
                    return "";
                }

                StringBuilder strSQL = new StringBuilder();
                // The stored procedure GENESIS_GENERATE_NUMBER is expected to return a row with a
                // NUMBER column for this company, branch, module and type.
                strSQL.AppendLine("EXEC GENESIS_GENERATE_NUMBER ");
                // Each key value goes through Utils.SQLformat before being spliced into the
                // command text as a named parameter.
                strSQL.AppendLine(" @CO=" + Utils.SQLformat(co) + ",@BRANCH=" + Utils.SQLformat(branch) + ", @MODCODE=" + Utils.SQLformat(mod) + ",@TXTP=" + Utils.SQLformat(txtp) + " ");


                // Only the first row's NUMBER is read. A null reader or an empty result leaves
                // number at -1, which sends the method into the seeding branch below.
                SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());
                if (dataReader != null)
                {
                    if (dataReader.Read())
                    {
                        number = Utils.DBLong(dataReader, "NUMBER");
                    }
                    // Closed before the seeding command runs, so only one reader is open at a
                    // time.
                    dataReader.Close();
                }
                // A result of zero or less means the procedure gave no usable number, so the
                // SYSNUMBERS row for this key is seeded with tempnum.
                if (number <= 0)
                {
                    StringBuilder strSQL2 = new StringBuilder();
                    strSQL2.Append("BEGIN TRANSACTION;");
                    // IF EXISTS decides between resetting an existing row and creating a new one.
                    // Both branches write tempnum, so after this block the key's counter holds
                    // exactly tempnum.
                    strSQL2.Append("IF EXISTS ( SELECT [NUMBER] FROM [SYSNUMBERS] WHERE [CO]=" + Utils.SQLformat(co) + " AND [BRANCH]=" + Utils.SQLformat(branch) + " AND [MODCODE]=" + Utils.SQLformat(mod) + " AND [TXTP]=" + Utils.SQLformat(txtp) + " )");
                    strSQL2.Append("UPDATE [SYSNUMBERS] SET [NUMBER]=" + Utils.SQLformat(tempnum) + " WHERE  [CO]=" + Utils.SQLformat(co) + " AND [BRANCH]=" + Utils.SQLformat(branch) + " AND [MODCODE]=" + Utils.SQLformat(mod) + " AND [TXTP]=" + Utils.SQLformat(txtp) + " ");
                    strSQL2.Append(" ELSE ");
                    // A new row gets an empty FIELDCODE alongside the four key columns.
                    strSQL2.Append(" INSERT INTO [SYSNUMBERS]([CO], [BRANCH], [MODCODE], [TXTP], [FIELDCODE], [NUMBER])  ");
                    strSQL2.Append(" VALUES (" + Utils.SQLformat(co) + ", " + Utils.SQLformat(branch) + ", " + Utils.SQLformat(mod) + ", " + Utils.SQLformat(txtp) + ", " + Utils.SQLformat("") + ", " + Utils.SQLformat(tempnum) + "); ");
                    strSQL2.Append("COMMIT TRANSACTION;");
                    // The BEGIN and COMMIT are part of the same command text, so the check and the
                    // write are sent as one batch.
                    int retval = GlobalSession.DBSQL.ExecuteNonQuery(strSQL2.ToString());
                    // Only a positive count from ExecuteNonQuery makes the seed this call's
                    // number. With tempnum 500, the row now holds 500 and this call returns "500".
                    if (retval > 0)
                    {
                        number = tempnum;
                    }
                }
                // PREFIX and SUFFIX stay empty on every path through this method, so the result is
                // the bare number text. For example, a seeded 10000 becomes "10000". A number not
                // above zero, when the seed changed no row, gives "".
                numberstr = number > 0 ? number.ToString() : "";

            }
            catch (Exception ex)
            {
                // Logs the message and stack trace tagged with the method name and the file tag
                // "Utils.cs", then falls through to return "".
                Utils.WriteLog(" [GenerateDocNo]" + ex.Message + ex.StackTrace, "Utils.cs");
                numberstr = "";
            }

            // Stops PREFIX and SUFFIX from being wrapped around a failed, empty result.
            if (string.IsNullOrEmpty(numberstr)) return "";
            return PREFIX + numberstr + SUFFIX;



        }

        /// <summary>
        /// Finds one property by company, property number and code. It returns null when no row
        /// matches or the reader is null. Errors from building or running the query are not caught
        /// here and reach the caller.
        /// </summary>
        public static genSTKPROPERTY GetSTKPROPERTY(string co,int num, string code)
        {
            genSTKPROPERTY obj = null;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" T0.[RECID],T0.[CO] ,T0.[PROPNO] ,T0.[PROPCODE] ,T0.[PROPDESCRIPTION]  ");
            // WITH(NOLOCK) reads without waiting on locks, so it can also see rows from
            // transactions that have not yet committed.
            strSQL.Append("  FROM [STKPROPERTY] T0 WITH(NOLOCK) ");
            strSQL.Append(" WHERE T0.[CO]=" + Utils.SQLformat(co) + " AND T0.[PROPNO]=" + Utils.SQLformat(num) + " AND T0.[PROPCODE]=" + Utils.SQLformat(code));
            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());


            if (dataReader != null)
            {
                // Only the first row is mapped. Without an ORDER BY, SQL Server decides which row
                // comes first when several match.
                if (dataReader.Read())
                {
                    obj = GetSTKPROPERTY_FROM_DB(dataReader);
                }
                // The reader is closed on both the found and not-found paths, as long as Read did
                // not throw.
                dataReader.Close();
            }
            return obj;

        }

        /// <summary>
        /// All four keys must match: company, branch, stock code and link code. A stock code stored
        /// with a different link code gives null.
        /// </summary>
        public static genSTKMASTER GetSTKMASTER(string co, string branch, string stockcode, string linkcode)
        {
            genSTKMASTER obj = null;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" T0.[RECID],T0.[CO] ,T0.[BRANCH] ,T0.[STOCKCODE] ,T0.[LINKCODE] ,T0.[DESCRIPTION1] ,T0.[DESCRIPTION2]  ");
            strSQL.Append("  FROM [STKMaster] T0 WITH(NOLOCK) ");
            strSQL.Append(" WHERE T0.[CO]=" + Utils.SQLformat(co) + " AND T0.[BRANCH]=" + Utils.SQLformat(branch) + " AND T0.[STOCKCODE]=" + Utils.SQLformat(stockcode) + " AND T0.[LINKCODE]=" + Utils.SQLformat(linkcode));
            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());


            // Null when the reader is null; otherwise the first matching row is mapped and the
            // reader closed.
            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    obj = GetSTKMASTER_FROM_DB(dataReader);
                }
                dataReader.Close();
            }
            return obj;

        }

        /// <summary>
        /// Finds one department by company and department code. DEFGP and PRICEROUNDING are
        /// selected because the department mapper reads them and would otherwise fail and return
        /// null.
        /// </summary>
        public static genSTKDEPT GetSTKDEPT(string co, string code)
        {
            genSTKDEPT obj = null;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" T0.[RECID],T0.[CO] ,T0.[DEPTCODE] ,T0.[DESCRIPTION] ,T0.[DEFGP],T0.[PRICEROUNDING] ");
            strSQL.Append("  FROM [STKDEPT] T0 WITH(NOLOCK) ");
            strSQL.Append(" WHERE T0.[CO]=" + Utils.SQLformat(co) + " AND  T0.[DEPTCODE]=" + Utils.SQLformat(code));
            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());


            // Only the first matching row is mapped before closing.
            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    obj = GetSTKDEPT_FROM_DB(dataReader);
                }
                dataReader.Close();
            }
            return obj;

        }

        /// <summary>
        /// Filters on app id, promotion type and promotion code. All three are needed to pick one
        /// promotion.
        /// </summary>
        public static appPROMOTION GetappPROMOTION(string Appid, string promotype, string code)
        {
            appPROMOTION obj = null;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" T0.[RECID],T0.[PROMOTION] ,T0.[PROMOTIONTYPE] ,T0.[APPID]  ");
            strSQL.Append("  FROM [APPPROMOTIONS] T0 WITH(NOLOCK) ");
            strSQL.Append(" WHERE T0.[APPID]=" + Utils.SQLformat(Appid) + " AND T0.[PROMOTIONTYPE]=" + Utils.SQLformat(promotype) + " AND T0.[PROMOTION]=" + Utils.SQLformat(code));
            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());


            // A null reader or no row gives null.
            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    obj = GetAPPPROMO_FROM_DB(dataReader);
                }
                dataReader.Close();
            }
            return obj;

        }
        /// <summary>
        /// Filters on CODE alone, with no app or company condition. If two apps share a banner
        /// code, only the first row returned is mapped.
        /// </summary>
        public static appBanner GetAppBanner(string code)
        {
            appBanner obj = null;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" T0.[RECID],T0.[DESCRIPTION] ,T0.[CODE] ,T0.[APPID],T0.[STATUS],T0.[FROMDATE],T0.[TODATE]  ");
            strSQL.Append("  FROM [APPBANNERS] T0 WITH(NOLOCK) ");
            strSQL.Append(" WHERE T0.[CODE]=" + Utils.SQLformat(code));
            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());


            // Maps only the first row, then closes the reader.
            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    obj = GetAPPBANNER_FROM_DB(dataReader);
                }
                dataReader.Close();
            }
            return obj;

        }
        /// <summary>
        /// Looks up a widget by RECID. The integer goes through SQLformat like the string keys do.
        /// </summary>
        public static AppWidget GetAppWidget(int code)
        {
            AppWidget obj = null;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" T0.[RECID],T0.[DESCRIPTION] ,T0.[PAGE] ,T0.[LINE],T0.[MAX_ITEMS],T0.[TYPE],T0.[LAYOUT],T0.[DISPLAY],T0.[VIEW_MORE] ,T0.[APP]  ");
            strSQL.Append("  FROM [APPWIDGETLIST] T0 WITH(NOLOCK) ");
            strSQL.Append(" WHERE T0.[RecID]=" + Utils.SQLformat(code));
            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());


            // A null reader or a missing id gives null.
            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    obj = GetAppWidget_FROM_DB(dataReader);
                }
                dataReader.Close();
            }
            return obj;

        }
        /// <summary>
        /// Matches on LINE instead of RECID and adds no page or app filter. If more than one widget
        /// has the same LINE, only the first row returned is mapped.
        /// </summary>
        public static AppWidget GetAppWidget_ByLine(int code)
        {
            AppWidget obj = null;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" T0.[RECID],T0.[DESCRIPTION] ,T0.[PAGE] ,T0.[LINE],T0.[MAX_ITEMS],T0.[TYPE],T0.[LAYOUT],T0.[DISPLAY],T0.[VIEW_MORE] ,T0.[APP]  ");
            strSQL.Append("  FROM [APPWIDGETLIST] T0 WITH(NOLOCK) ");
            strSQL.Append(" WHERE T0.[LINE]=" + Utils.SQLformat(code));
            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());


            // A null reader or no matching line gives null.
            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    obj = GetAppWidget_FROM_DB(dataReader);
                }
                dataReader.Close();
            }
            return obj;

        }
        /// <summary>
        /// Looks up one category at a depth from 0 to 4. Each depth has its own table, and every
        /// depth above 0 must also match its parent code.
        /// </summary>
        public static genSTKCATEGORY GetSTKCATEGORY(string co,int depth, string code,string parent)
        {
            genSTKCATEGORY obj = null;
            StringBuilder strSQL = new StringBuilder();
            // Depth 0 filters on code alone and ignores parent. Depth 1 compares parent with
            // FOODLINK. Depths 2 to 4 compare it with the category column one level up. For depth
            // 3, code "A" and parent "B", the query reads STKCATEGORY3 where CATEGORY3 is "A" and
            // CATEGORY2 is "B".
            switch(depth)
            {
                case 0:
                    strSQL.Append("SELECT ");
                    strSQL.Append(" T0.[RECID],T0.[CO] ,T0.[Category0] AS [CODE] ,T0.[DESCRIPTION]");
                    strSQL.Append("  FROM [STKCategory0] T0 WITH(NOLOCK) ");
                    strSQL.Append(" WHERE T0.[CO]=" + Utils.SQLformat(co) + " AND T0.[Category0]=" + Utils.SQLformat(code));
                    break;
                case 1:
                    strSQL.Append("SELECT ");
                    // Aliasing each depth's own code and parent columns to CODE and PARENT is what
                    // lets the single category mapper read every table.
                    strSQL.Append(" T0.[RECID],T0.[CO] ,T0.[CATEGORY1] AS [CODE] ,T0.[DESCRIPTION],T0.[FOODLINK] AS [PARENT] ");
                    strSQL.Append("  FROM [STKCATEGORY1] T0 WITH(NOLOCK) ");
                    strSQL.Append(" WHERE T0.[CO]=" + Utils.SQLformat(co) + " AND T0.[CATEGORY1]=" + Utils.SQLformat(code)+ " AND T0.[FOODLINK]=" + Utils.SQLformat(parent));
                    break;
                case 2:
                    strSQL.Append("SELECT ");
                    strSQL.Append(" T0.[RECID],T0.[CO] ,T0.[CATEGORY2] AS [CODE] ,T0.[DESCRIPTION],T0.[CATEGORY1] AS [PARENT] ");
                    strSQL.Append("  FROM [STKCATEGORY2] T0 WITH(NOLOCK) ");
                    strSQL.Append(" WHERE T0.[CO]=" + Utils.SQLformat(co) + " AND T0.[CATEGORY2]=" + Utils.SQLformat(code) + " AND T0.[CATEGORY1]=" + Utils.SQLformat(parent));
                    break;
                case 3:
                    strSQL.Append("SELECT ");
                    strSQL.Append(" T0.[RECID],T0.[CO] ,T0.[CATEGORY3] AS [CODE] ,T0.[DESCRIPTION],T0.[CATEGORY2] AS [PARENT] ");
                    strSQL.Append("  FROM [STKCATEGORY3] T0 WITH(NOLOCK) ");
                    strSQL.Append(" WHERE T0.[CO]=" + Utils.SQLformat(co) + " AND T0.[CATEGORY3]=" + Utils.SQLformat(code) + " AND T0.[CATEGORY2]=" + Utils.SQLformat(parent));
                    break;
                case 4:
                    strSQL.Append("SELECT ");
                    strSQL.Append(" T0.[RECID],T0.[CO] ,T0.[CATEGORY4] AS [CODE] ,T0.[DESCRIPTION],T0.[CATEGORY3] AS [PARENT] ");
                    strSQL.Append("  FROM [STKCATEGORY4] T0 WITH(NOLOCK) ");
                    strSQL.Append(" WHERE T0.[CO]=" + Utils.SQLformat(co) + " AND T0.[CATEGORY4]=" + Utils.SQLformat(code) + " AND T0.[CATEGORY3]=" + Utils.SQLformat(parent));
                    break;
            }
            // The same command runs for every depth; only the text built above differs.
            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());


            if (dataReader != null)
            {
                // Only the first row is mapped, then the reader is closed.
                if (dataReader.Read())
                {
                    obj = GetSTKCATEGORY_FROM_DB(dataReader);
                }
                dataReader.Close();
            }
            return obj;

        }

        /// <summary>
        /// Looks up a store by company and branch, combining store and branch details from two
        /// tables.
        /// </summary>
        public static genVIPSTORE GetStore(string co, string branch)
        {
            genVIPSTORE obj = null;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" T0.[RECID],T0.[CO] ,T0.[BRANCH] ,T0.[STATUS] ,T0.[CONAME]  ");
            strSQL.Append(",T1.[BRNAME], T1.[SHORTNAME], T1.[BRBUSADDRESS1], T1.[BRBUSADDRESS2], T1.[BRBUSADDRESS3], T1.[BRBUSADDRESS4], T1.[BRPOSTADDRESS1], T1.[BRPOSTADDRESS2], T1.[BRPOSTADDRESS3], T1.[BRPOSTADDRESS4], T1.[BRTEL], T1.[BRFAX], T1.[BREMAIL], T1.[TRADINGBRANCH], T1.[BRANCHCATEGORY], T1.[BRANCHTYPE], T1.[ONLINE], T1.[LICENCE], T1.[BRWEBSITE], T1.[LOYALTY], T1.[BRBANKNAME], T1.[BRBRANCHNAME], T1.[BRBRANCHCODE], T1.[BRACCNO], T1.[BRACCNAME], T1.[BRREGNO], T1.[BRVATNO] ");
            // GSMSYSTEM picks GSMVIPStores; otherwise POSVIPStores is used. The SYSBranch join and
            // the filter are the same for both tables.
            if (GlobalSession.GSMSYSTEM)
            {
                strSQL.Append("  FROM [GSMVIPStores] T0 WITH(NOLOCK) ");
            }
            else
            {
                strSQL.Append("  FROM [POSVIPStores] T0 WITH(NOLOCK) ");
            }
            // This is an inner join, so a store without a matching SYSBranch row for the same
            // company and branch gives null.
            strSQL.Append("  JOIN [SYSBranch] T1 WITH (NOLOCK) ON T0.[CO]=T1.[CO] AND T0.[BRANCH]=T1.[BRANCH]  ");
            strSQL.Append(" WHERE T0.[CO]=" + Utils.SQLformat(co) + " AND T0.[BRANCH]=" + Utils.SQLformat(branch));
            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());


            // A null reader or no joined row gives null.
            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    obj = GetVIPSTORE_FROM_DB(dataReader);
                }
                dataReader.Close();
            }
            return obj;

        }

        /// <summary>
        /// Finds one news item by CODE, with no company or app filter.
        /// </summary>
        public static appNEWS GetNews(string code)
        {
            appNEWS obj = null;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" T0.[RECID],T0.[CODE] ,T0.[TITLE] ,T0.[AUTHOR] ,T0.[BODY] ,T0.[SUMMARY]  ");
            strSQL.Append(",T0.[NEWSDATE], T0.[NEWSTIME] ");
            strSQL.Append("  FROM [appNews] T0 WITH(NOLOCK) ");
            strSQL.Append(" WHERE T0.[CODE]=" + Utils.SQLformat(code) + " ");

            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());


            // Maps only the first row, then closes the reader.
            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    obj = GetAPPNEWS_FROM_DB(dataReader);
                }
                dataReader.Close();
            }
            return obj;

        }
        /// <summary>
        /// Always reads POSVIPCompetition, whatever GSMSYSTEM says, unlike the store and progress
        /// lookups.
        /// </summary>
        public static genVIPCompetition GetVIPCompetition(string code)
        {
            genVIPCompetition obj = null;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" T0.[RECID],T0.[CODE] ,T0.[TITLE],T0.[STATUS] ,T0.[DESCRIPTION] ,T0.[SUMMARY],T0.[ENTRY_POINTS],T0.[FROMDATE],T0.[TODATE]  ");
            strSQL.Append("  FROM [POSVIPCompetition] T0 WITH(NOLOCK) ");
            strSQL.Append(" WHERE T0.[CODE]=" + Utils.SQLformat(code) + " ");

            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());


            // A null reader or an unknown code gives null.
            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    obj = GetVIPCOMPETITION_FROM_DB(dataReader);
                }
                dataReader.Close();
            }
            return obj;

        }

        /// <summary>
        /// The key is compared with EntryNo. It arrives here as a string, while the mapper reads
        /// ENTRYNO back as an integer.
        /// </summary>
        public static genVIPCompetitionEntry GetVIPCompetitionEntry(string code)
        {
            genVIPCompetitionEntry obj = null;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" T0.[RECID],T0.[COMPETITION_CODE] ,T0.[ENTRYNO] ,T0.[VIPNO] ,T0.[POINTS],T0.[ENTRYDATE],T0.[ENTRYTIME]  ");
            strSQL.Append("  FROM [POSVIPCompetitionEntry] T0 WITH(NOLOCK) ");
            strSQL.Append(" WHERE T0.[EntryNo]=" + Utils.SQLformat(code) + " ");

            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());


            // A null reader or no entry gives null.
            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    obj = GetVIPCOMPETITION_ENTRY_FROM_DB(dataReader);
                }
                dataReader.Close();
            }
            return obj;

        }
        /// <summary>
        /// Looks up a progress record by company and code.
        /// </summary>
        public static genVIPProgress GetVIPProgress(string co, string code)
        {
            genVIPProgress obj = null;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" T0.[RECID],T0.[CODE] ,T0.[CO],T0.[LEVEL] ,T0.[DESCRIPTION] ,T0.[MAXLEVEL],T0.[SEQNO] ");
            // GSMSYSTEM picks GSMVIPProgress; otherwise POSVIPProgress is used. Both tables must
            // provide MAXLEVEL and SEQNO for the mapper.
            if(GlobalSession.GSMSYSTEM)
            {
                strSQL.Append("  FROM [GSMVIPProgress] T0 WITH(NOLOCK) ");
            }
            else
            {
                strSQL.Append("  FROM [POSVIPProgress] T0 WITH(NOLOCK) ");
            }
            strSQL.Append(" WHERE T0.[CO]=" + Utils.SQLformat(co) + " AND T0.[CODE]=" + Utils.SQLformat(code) + " ");

            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());


            // A null reader or no row gives null.
            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    obj = GetVIPPROGRESS_FROM_DB(dataReader);
                }
                dataReader.Close();
            }
            return obj;

        }
        /// <summary>
        /// Requires company, code and subcode to match, so one progress code can have several sub
        /// rows told apart by subcode.
        /// </summary>
        public static genVIPProgressSub GetVIPProgressSub(string co, string code,string subcode)
        {
            genVIPProgressSub obj = null;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" T0.[RECID],T0.[CODE] ,T0.[SUBCODE] ,T0.[CO],T0.[LEVEL] ,T0.[DESCRIPTION]");
            // GSMSYSTEM picks the GSM sub table; otherwise the POS one is used.
            if (GlobalSession.GSMSYSTEM)
            {
                strSQL.Append("  FROM [GSMVIPProgressSub] T0 WITH(NOLOCK) ");
            }
            else
            {
                strSQL.Append("  FROM [POSVIPProgressSub] T0 WITH(NOLOCK) ");
            }
            strSQL.Append(" WHERE T0.[CO]=" + Utils.SQLformat(co) + " AND T0.[SUBCODE]=" + Utils.SQLformat(subcode) + "  AND T0.[CODE]=" + Utils.SQLformat(code) + " ");

            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());


            // Maps only the first matching row, then closes the reader.
            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    obj = GetVIPPROGRESS_SUB_FROM_DB(dataReader);
                }
                dataReader.Close();
            }
            return obj;

        }


        /// <summary>
        /// Always reads POSVIPRewardHdr, keyed by company, branch and reward code.
        /// </summary>
        public static genVIPREWARDHDR GetVIPREWARDHDR(string co, string branch, string code)
        {
            genVIPREWARDHDR obj = null;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" T0.[RECID],T0.[CO] ,T0.[BRANCH] ,T0.[VIPREWARDCODE] ,T0.[FROMDATE] ,T0.[TODATE],T0.[VRTYPE] ,T0.[DESCRIPTION],T0.[SOURCE],T0.[VIPPROGRESSLEVEL]");            
            strSQL.Append("  FROM [POSVIPRewardHdr] T0 WITH(NOLOCK) ");            
            strSQL.Append(" WHERE T0.[CO]=" + Utils.SQLformat(co) + " AND T0.[Branch]=" + Utils.SQLformat(branch) + "  AND T0.[VIPRewardCode]=" + Utils.SQLformat(code) + " ");

            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());
            // A null reader or no row gives null.
            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    obj = GetVIPREWARDHDR_FROM_DB(dataReader);
                }
                dataReader.Close();
            }
            return obj;

        }
        /// <summary>
        /// Reads STKVarPromHdr, keyed by company, branch and promotion number.
        /// </summary>
        public static genSTKVARPROMHDR GetSTKVARPROMHDR(string co, string branch, string code)
        {
            genSTKVARPROMHDR obj = null;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" T0.[RECID],T0.[CO] ,T0.[BRANCH] ,T0.[VARPROMNO] ,T0.[FROMDATE] ,T0.[TODATE],T0.[VARPROMTYPE] ,T0.[DESCRIPTION],T0.[STATUS],T0.[VIPPROGRESSLEVEL]");
            strSQL.Append("  FROM [STKVarPromHdr] T0 WITH(NOLOCK) ");
            strSQL.Append(" WHERE T0.[CO]=" + Utils.SQLformat(co) + " AND T0.[Branch]=" + Utils.SQLformat(branch) + "  AND T0.[VarPromNo]=" + Utils.SQLformat(code) + " ");

            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());


            // A null reader or no row gives null.
            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    obj = GetSTKVARPROMHDR_FROM_DB(dataReader);
                }
                dataReader.Close();
            }
            return obj;

        }
        /// <summary>
        /// Reads STKCprHdr, keyed by company, branch and CPR number.
        /// </summary>
        public static genSTKCPRHDR GetSTKCPRHDR(string co, string branch, string code)
        {
            genSTKCPRHDR obj = null;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" T0.[RECID],T0.[CO] ,T0.[BRANCH] ,T0.[CPRNO] ,T0.[FROMDATE] ,T0.[TODATE],T0.[CPRTYPE] ,T0.[DESCRIPTION],T0.[STATUS],T0.[VIPPROGRESSLEVEL],T0.[SCALE],T0.[PRICERULE],T0.[SOURCE],T0.[ONLINERANGE]");
            strSQL.Append("  FROM [STKCprHdr] T0 WITH(NOLOCK) ");
            strSQL.Append(" WHERE T0.[CO]=" + Utils.SQLformat(co) + " AND T0.[Branch]=" + Utils.SQLformat(branch) + "  AND T0.[CPRNO]=" + Utils.SQLformat(code) + " ");

            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());


            // Maps only the first row, then closes the reader.
            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    obj = GetSTKCPRHDR_FROM_DB(dataReader);
                }
                dataReader.Close();
            }
            return obj;

        }


        /// <summary>
        /// The code argument is matched against DEVICE_ID, together with company and app id, so the
        /// same device can have separate rows per app.
        /// </summary>
        public static genAppDevice GetAppDevice(string co, string appid, string code)
        {
            genAppDevice obj = null;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" T0.[RECID],T0.[CO] ,T0.[APPID] ,T0.[USER] ,T0.[DEVICE_ID] ,T0.[DEVICE_NAME],T0.[DEVICE_PLATFORM] ,T0.[INSTALL_DTO] ");
            strSQL.Append("  FROM [appDevices] T0 WITH(NOLOCK) ");
            strSQL.Append(" WHERE T0.[CO]=" + Utils.SQLformat(co) + " AND T0.[APPID]=" + Utils.SQLformat(appid) + "  AND T0.[DEVICE_ID]=" + Utils.SQLformat(code) + " ");

            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());
            // A null reader or an unknown device gives null.
            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    obj = GetAPPDEVICE_FROM_DB(dataReader);
                }
                dataReader.Close();
            }
            return obj;

        }
        /// <summary>
        /// Loads one trigger by RECID alone, with no company or app filter. The query uses no table
        /// alias.
        /// </summary>
        public static genAppTrigger GetAppDeviceTrigger(int recid)
        {
            genAppTrigger obj = null;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" [RECID],[CO], [APPID], [USER], [DEVICE_ID], [ACTION], [ACTION_TYPE], [STATUS], [DETAILS], [PARAM1], [PARAM2], [PARAM3], [PARAM4], [PARAM5], [PARAM6], [PARAM7], [PARAM8], [PARAM9], [PARAM10], [REQ_DATE], [REQ_TIME], [REQ_DEVICE], [REQ_USER], [RES_DATE], [RES_TIME], [RES_DEVICE], [RES_USER], [RES_CODE], [RES_MSG]");
            strSQL.Append("  FROM [appDevicesTriggers] WITH(NOLOCK) ");
            strSQL.Append(" WHERE [RECID]=" + Utils.SQLformat(recid) + "; ");

            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());
            // A null reader or an unknown id gives null.
            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    obj = GetAPTRIGGER_FROM_DB(dataReader);
                }
                dataReader.Close();
            }
            return obj;

        }


        /// <summary>
        /// Loads every parameter for GlobalSession.CO and the given module into a dictionary keyed
        /// by PARAMNO. The dictionary is never null.
        /// </summary>
        public static Dictionary<int, string> GetParameters(string mod)
        {
            Dictionary<int, string> param = new Dictionary<int, string>();
            // Any failure lands in the empty catch, so the caller gets whatever pairs were added
            // before the error, possibly none.
            try
            { 
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" T0.[PARAMNO],T0.[PARAMVALUE]   ");
            strSQL.Append("  FROM [APPParam] T0 WITH(NOLOCK) ");
            // ISNULL turns a NULL CO or MOD into an empty string, so rows stored with NULL match
            // when the matching value passed in is "".
            strSQL.Append(" WHERE ISNULL(T0.[CO],'')=" + Utils.SQLformat(GlobalSession.CO) + " AND ISNULL(T0.[MOD],'')=" + Utils.SQLformat(mod)+ " ");

            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());
            if (dataReader != null)
            {
                while (dataReader.Read())
                {
                    int no = Utils.DBInt(dataReader, "PARAMNO");
                    string val = Utils.DBString(dataReader, "PARAMVALUE");
                    // A repeated PARAMNO, such as one row with a NULL CO and one with '', keeps
                    // the later value, so the rest of the rows are still read.
                    param.Dictionary_Add(no, val);
                }
                // Closed only when every row was read; after a read error the catch returns
                // without closing.
                dataReader.Close();
            }
            }
            catch
            { }
            return param;
        }
        /// <summary>
        /// Loads only parameters whose number lies between start and end, both inclusive. For
        /// example, start 10 and end 19 returns at most ten numbers, 10 through 19. If start is
        /// greater than end, the result is empty.
        /// </summary>
        public static Dictionary<int, string> GetParameters(string mod, int start, int end)
        {
            Dictionary<int, string> param = new Dictionary<int, string>();
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append(" T0.[PARAMNO],T0.[PARAMVALUE]   ");
            strSQL.Append("  FROM [appParam] T0 WITH(NOLOCK) ");
            // Unlike the overload above, this compares CO and MOD directly without ISNULL, so rows
            // where either is NULL never match.
            strSQL.Append(" WHERE  T0.[CO]=" + Utils.SQLformat(GlobalSession.CO) + " AND T0.[MOD]=" + Utils.SQLformat(mod) + " ");
            strSQL.Append(" AND T0.[PARAMNO]>="+Utils.SQLformat(start)+"  AND T0.[PARAMNO]<="+Utils.SQLformat(end)+"; ");
            SqlDataReader dataReader = GlobalSession.DBSQL.ExecuteReader(strSQL.ToString());
            if (dataReader != null)
            {
                // Nothing is caught here. A reader failure reaches the caller; a repeated
                // PARAMNO keeps the later value.
                while (dataReader.Read())
                {
                    int no = Utils.DBInt(dataReader, "PARAMNO");
                    string val = Utils.DBString(dataReader, "PARAMVALUE");
                    param.Dictionary_Add(no, val);
                }
                dataReader.Close();
            }

            return param;
        }


        /// <summary>
        /// Inserts one trigger row and reports the outcome in a two-entry dictionary: key 0 holds
        /// the code "0" or "X", and key 1 holds a message. Errors from ExecuteNonQuery are not
        /// caught and reach the caller.
        /// </summary>
        public static Dictionary<int, string> CreateTrigger(genAppTrigger TRIGGER)
        {
            Dictionary<int, string> retval = new Dictionary<int, string>();
            StringBuilder strSQL2 = new StringBuilder();
            strSQL2.Append("BEGIN TRANSACTION;");
            // DateTime.Now is read once so the stored date and time come from the same moment.
            DateTime credate = System.DateTime.Now;

            // The passed object is changed in place. STATUS and the four REQ fields are
            // overwritten whatever the caller set, and the caller sees the new values afterwards.
            TRIGGER.STATUS = "0";
            // In a .NET custom format, "/" is the current culture's date separator, so the stored
            // date text can vary between machines. HH gives a 24-hour clock.
            TRIGGER.REQ_DATE = credate.ToString("yyyy/MM/dd");
            TRIGGER.REQ_TIME = credate.ToString("HH:mm:ss");
            TRIGGER.REQ_DEVICE = GlobalSession.DEVICEID;
            // GlobalSession.USER must be set before calling. A null user throws here, and nothing
            // in this method catches it.
            TRIGGER.REQ_USER = GlobalSession.USER.USERCODE;
            strSQL2.Append(" INSERT INTO [appDevicesTriggers] ([CO], [APPID], [USER], [DEVICE_ID], [ACTION], [ACTION_TYPE], [STATUS], [DETAILS], [PARAM1], [PARAM2], [PARAM3], [PARAM4], [PARAM5],[PARAM6],[PARAM7],[PARAM8],[PARAM9],[PARAM10], [REQ_DATE], [REQ_TIME], [REQ_DEVICE], [REQ_USER], [RES_DATE], [RES_TIME], [RES_DEVICE], [RES_USER], [RES_CODE], [RES_MSG]) ");
            // CO comes from GlobalSession.CO, not from TRIGGER.CO. The six response columns start
            // as empty strings for the responding side to fill in later.
            strSQL2.Append(" VALUES(" + Utils.SQLformat(GlobalSession.CO) + ", " + Utils.SQLformat(TRIGGER.APPID) + " , " + Utils.SQLformat(TRIGGER.USER) + " ,  " + Utils.SQLformat(TRIGGER.DEVICE_ID) + " ,  " + Utils.SQLformat(TRIGGER.ACTION) + " ,  " + Utils.SQLformat(TRIGGER.ACTION_TYPE) + " ,  " + Utils.SQLformat(TRIGGER.STATUS) + " ,  " + Utils.SQLformat(TRIGGER.DETAILS) + " ,  " + Utils.SQLformat(TRIGGER.PARAM1) + " ,  " + Utils.SQLformat(TRIGGER.PARAM2) + " ,  " + Utils.SQLformat(TRIGGER.PARAM3) + " ,  " + Utils.SQLformat(TRIGGER.PARAM4) + " ,  " + Utils.SQLformat(TRIGGER.PARAM5) + " ,  " + Utils.SQLformat(TRIGGER.PARAM6) + " ,  " + Utils.SQLformat(TRIGGER.PARAM7) + " ,  " + Utils.SQLformat(TRIGGER.PARAM8) + " ,  " + Utils.SQLformat(TRIGGER.PARAM9) + " ,  " + Utils.SQLformat(TRIGGER.PARAM10) + " ,  " + Utils.SQLformat(TRIGGER.REQ_DATE) + " ,  " + Utils.SQLformat(TRIGGER.REQ_TIME) + " , " + Utils.SQLformat(TRIGGER.REQ_DEVICE) + " , " + Utils.SQLformat(TRIGGER.REQ_USER) + " ,  " + Utils.SQLformat("") + " ,  " + Utils.SQLformat("") + " ,  " + Utils.SQLformat("") + " ,  " + Utils.SQLformat("") + " ,  " + Utils.SQLformat("") + " ,  " + Utils.SQLformat("") + " );");
            strSQL2.Append("COMMIT TRANSACTION;");

            // Success depends only on ExecuteNonQuery returning a count above zero.
            int rtval = GlobalSession.DBSQL.ExecuteNonQuery(strSQL2.ToString());
            if (rtval > 0)
            {
                // Code "0" with "Success" marks a saved row; the else branch gives "X" with
                // "Failed To Save ".
                Utils.Dictionary_Add(retval, 0, "0");
                Utils.Dictionary_Add(retval, 1, "Success");
            }
            else
            {
                Utils.Dictionary_Add(retval, 0, "X");
                Utils.Dictionary_Add(retval, 1, "Failed To Save ");
            }
            return retval;
        }

        #endregion

        #endregion
    }
}
