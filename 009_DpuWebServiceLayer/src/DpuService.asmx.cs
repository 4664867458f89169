/*
 * Exposes SOAP web methods that read and change C variable values, divisions and the assignment of
 * stations to divisions, each backed by a typed dataset that a data manager loads and saves. Every
 * public web method is a thin wrapper: the bool form maps true to Rijndael and false to Off, and
 * the integer form casts the number straight to a Cryptography.Method and afterwards serializes
 * the shared m_MessageContainer into docMessage. Each worker shown first checks the license, then
 * the security level, then decrypts its incoming strings with m_sW2C when m_CryptoMethod is not
 * Off, before touching the database. The list workers also encrypt outgoing strings, and any
 * failure leaves the worker as a logged SoapException with a server fault code and a detail node
 * holding function, message and error code.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Data.SqlClient;
using System.Xml;


using DBLayer.DataManager;
using DBLayer.DataManager.DataSetRef;
using DBLayer.DBManager;
using DBLayer.DBManager.DBClient;
using DBLayer.DBManager.SQLClient;
using DBLayer.DBManager.OLEDBClient;

using RentaRo;
using RentaRo.Crypto;
using RentaRo.Exceptions;
using RentaRo.HelpClasses;
using RentaRo.ErrorCodes;
using RentaRo.Messaging;

namespace DpuWebServiceLayer 
{
	public partial class DpuService : System.Web.Services.WebService
	{
        /// <summary>
        /// Resets named C variables to zero. The integer nSecure is cast directly to
        /// Cryptography.Method, so the client must send a value matching that enum's numbering;
        /// there is no bool variant of this call.
        /// </summary>
        [WebMethod]
        public void ResetCVariable1(int nSecure,
                                    string sStation, 
                                    string sUser,
                                    string[] Names,
                                    ref XmlDocument docMessage)
        {
            // The function label built from the runtime type name plus the method name is passed
            // down so that log lines and SOAP fault details identify which public entry point was
            // used.
            ResetCVariableInt(GetType().Name + ".ResetCVariable1()",
                              (Cryptography.Method)nSecure,
                              sStation,
                              sUser,
                              Names);

            // Serialize DpuMessageContainer
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }

        /// <summary>
        /// Shared worker for ResetCVariable1: loads the whole C_VARIABLE table, zeroes ACTUAL on
        /// every row whose NAME appears in Names, and writes the table back. For example, rows A=5,
        /// B=3 and C=7 with Names {"A","C"} end as A=0, B=3, C=0; names with no matching row are
        /// ignored.
        /// </summary>
        public void ResetCVariableInt(string _sFunction,
                                      Cryptography.Method CryptoMethod,
                                      string sStation,
                                      string sUser,
                                      string[] Names)
        {
            // Outer handler turns any failure, whether from the license or security check,
            // decryption or the database, into a SoapException for the client.
            try
            {
                // Check license
                CheckLicense(_sFunction);

                // Security enabled ?
                CheckSecureLevel(_sFunction, CryptoMethod);

                // The branch tests the field m_CryptoMethod rather than the CryptoMethod argument,
                // so whatever that field holds once CheckSecureLevel returns decides whether the
                // parameters are treated as ciphertext.
                if (m_CryptoMethod != Cryptography.Method.Off)
                {
                    // In encrypted mode the station and user are not written to the log, since at
                    // this point they are still ciphertext.
                    LogMsg(LogTrace.FlowControl, _sFunction + " entry function (parameters encrypted)");
                    try
                    {
                        sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                        // The name list must be decrypted too, because it is compared against
                        // plain NAME values from the database below.
                        Names = Cryptography.Decrypt(Names, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception exc)
                    {
                        // Any decryption error becomes CryptDecryptFailed, keeping only the
                        // underlying message; the outer handler then reports it as a SOAP fault.
                        throw new DpuException(_sActor, _sFunction, exc.Message, ErrorCode.CryptDecryptFailed);
                    }
                }
                else
                    LogMsg(LogTrace.FlowControl, _sFunction + " entry function", " sStation='", sStation, "' sUser='", sUser, "'");

                //-----------------------
                // update the database ?
                //-----------------------
                try
                {
                    // The typed dataset receives the rows, and the data manager both fills it and
                    // later persists the changes made to it.
                    DS_C_Variable dsC_Variable = new DS_C_Variable();
                    DM_C_Variable dmC_Variable = new DM_C_Variable();

					// An empty filter string is passed; every row the shown code touches is then
					// tested by name, so the reset relies on the table holding the variables to be
					// matched.
					dmC_Variable.Fill_DS("",ref dsC_Variable,true);

                    // With no rows there is nothing to change, so UpdateDataSet is skipped
                    // entirely.
                    if (dsC_Variable.C_VARIABLE.Rows.Count>0)
                    {
                        // Wrapping the names in a StringArray gives the Contains lookup used per
                        // row.
                        StringArray saNames = new StringArray(Names);
                        foreach ( DS_C_Variable.C_VARIABLERow c_VariableRow in dsC_Variable.C_VARIABLE.Rows)
                        {
                            if (saNames.Contains(c_VariableRow.NAME)==true)
                            {
                                // Only ACTUAL is changed; the row keeps its name and other
                                // columns, so the following update writes just this modification.
                                c_VariableRow.ACTUAL = 0;
                            }
                        }
                        // Saves all rows changed in the loop in one call; if nothing matched, the
                        // call still happens but has no modified rows to write.
                        dmC_Variable.UpdateDataSet(dsC_Variable);
                    }
                }
                catch (DpuException de)
                {
                    // DpuException from the data layer passes through unchanged so its own actor
                    // and error code reach the client.
                    throw de;
                }
                catch (Exception exc)
                {
                    // Any other database failure is wrapped as DataAccessFailed with the original
                    // exception kept as the inner exception.
                    throw new DpuException(exc, _sActor, _sFunction, ErrorCode.DataAccessFailed);
                }
			}
			catch (DpuException de)
            {
                // The DpuException's own actor, function and error code go into the SOAP fault, so
                // a failure raised deeper keeps its origin.
                LogException(_sFunction, de);
				// SoapException with ServerFaultCode is what ASMX serializes as a SOAP fault to
				// the client; the detail node carries the structured error.
				throw new SoapException(de.Message,
										SoapException.ServerFaultCode,
										de.Actor,
										CreateSoapDetailNode(de.Function, de.Message, de.ErrorCode),
										de.InnerException);
			}
			catch (Exception exc)
			{
                // Unexpected exceptions are reported with this service's actor and InternalError.
                LogException(_sFunction, exc);
				throw new SoapException(exc.Message,
										SoapException.ServerFaultCode,
										_sActor,
										CreateSoapDetailNode(_sFunction, exc.Message, ErrorCode.InternalError),
										exc.InnerException);
			}
			// Reached only on success, because both outer handlers throw.
			LogMsg(LogTrace.FlowControl, _sFunction + " leave function");
        }

        /// <summary>
        /// Older entry point with a bool security flag: true selects Rijndael, false selects Off,
        /// so no other crypto method can be requested here, and no message document is returned.
        /// </summary>
        [WebMethod]
        public void GetCVariableList(bool fSecure, 
                                     string sStation, 
                                     string sUser,
                                     ref int nCount,
                                     out string[] Names, 
                                     out uint[] Values)
        {
            // Delegates directly; the out arrays are filled by the worker.
            GetCVariableListInt(GetType().Name + ".GetCVariableList()",
                                fSecure ? Cryptography.Method.Rijndael : Cryptography.Method.Off,
                                sStation,
                                sUser,
                                ref nCount,
                                out Names,
                                out Values);
        }

        /// <summary>
        /// Variant taking the crypto method as a number and also returning the message container as
        /// XML in docMessage.
        /// </summary>
        [WebMethod]
        public void GetCVariableList1(int nSecure,
                                      string sStation, 
                                      string sUser,
                                      ref int nCount,
                                      out string[] Names, 
                                      out uint[] Values,
                                      ref XmlDocument docMessage)
        {
            // The cast is unchecked, so any integer is passed on to CheckSecureLevel as a
            // Cryptography.Method value.
            GetCVariableListInt(GetType().Name + ".GetCVariableList1()",
                               (Cryptography.Method)nSecure,
                               sStation,
                               sUser,
                               ref nCount,
                               out Names,
                               out Values);

            // Serialize DpuMessageContainer
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }

        /// <summary>
        /// Reads every C_VARIABLE row into two parallel arrays, Names[i] paired with Values[i], and
        /// sets nCount to the row count. The incoming nCount value is ignored and overwritten.
        /// Names are encrypted as a whole array when encryption is on, while Values always go back
        /// as plain numbers.
        /// </summary>
        public void GetCVariableListInt(string _sFunction,
                                        Cryptography.Method CryptoMethod,
                                        string sStation, 
                                        string sUser,
                                        ref int nCount,
                                        out string[] Names, 
                                        out uint[] Values)
        {
            // Same license, security, decrypt and error-mapping sequence as the reset worker; only
            // the station and user are decrypted because there are no other string inputs.
            try
            {
                // Check license
                CheckLicense(_sFunction);

                // Security enabled ?
                CheckSecureLevel(_sFunction, CryptoMethod);

                if (m_CryptoMethod != Cryptography.Method.Off)
                {
                    LogMsg(LogTrace.FlowControl, _sFunction + " entry function (parameters encrypted)");
                    try
                    {
                        // Decrypted station and user are used for the plain-mode log line only in
                        // this method; the database read does not depend on them.
                        sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception exc)
                    {
                        throw new DpuException(_sActor, _sFunction, exc.Message, ErrorCode.CryptDecryptFailed);
                    }
                }
                else
                    LogMsg(LogTrace.FlowControl, _sFunction + " entry function", " sStation='", sStation, "' sUser='", sUser, "'");

                try
                {
                    DS_C_Variable dsC_Variable = new DS_C_Variable();

                    DM_C_Variable dmC_Variable = new DM_C_Variable();
                    // Loads the whole table with an empty filter, so the result lists every stored
                    // variable.
                    dmC_Variable.Fill_DS("",ref dsC_Variable,true);

                    // The row count sizes both arrays, so index n in the loop below can never run
                    // past either array.
                    nCount = dsC_Variable.C_VARIABLE.Count;
                    Names = new string[nCount];
                    Values = new uint[nCount];

                    // n advances once per row, keeping name and value at the same index.
                    int n=0;
                    foreach ( DS_C_Variable.C_VARIABLERow c_VariableRow in dsC_Variable.C_VARIABLE.Rows)
                    {
                        Names[n]  = c_VariableRow.NAME;
                        // Convert.ToUInt32 throws OverflowException for a negative ACTUAL; that is
                        // caught below and reported as DataAccessFailed, so a single negative
                        // value fails the whole call.
                        Values[n] = Convert.ToUInt32( c_VariableRow.ACTUAL );
                        n++;
                    }
                    // Encryption happens after the loop, on the complete array, so the array
                    // length and order stay as read.
                    if (m_CryptoMethod != Cryptography.Method.Off)
                    {
                        // Unlike decryption, an encryption error here is not mapped to
                        // CryptDecryptFailed; it falls into the general handler below and is
                        // reported as DataAccessFailed.
                        Names = Cryptography.Encrypt( Names, m_sW2C, m_CryptoMethod);
                    }
                }
                catch (DpuException de)
                {
                    // DpuException passes through unchanged.
                    throw de;
                }
                catch (Exception exc)
                {
                    // Wraps every other failure, including conversion and encryption errors, as
                    // DataAccessFailed.
                    throw new DpuException(exc, _sActor, _sFunction, ErrorCode.DataAccessFailed);
                }
            }
            catch (DpuException de)
            {
                LogException(_sFunction, de);
                throw new SoapException(de.Message,
                    SoapException.ServerFaultCode,
                    de.Actor,
                    CreateSoapDetailNode(de.Function, de.Message, de.ErrorCode),
                    de.InnerException);
            }
            catch (Exception exc)
            {
                LogException(_sFunction, exc);
                throw new SoapException(exc.Message,
                    SoapException.ServerFaultCode,
                    _sActor,
                    CreateSoapDetailNode(_sFunction, exc.Message, ErrorCode.InternalError),
                    exc.InnerException);
            }
            // Reached only when no exception was thrown.
            LogMsg(LogTrace.FlowControl, _sFunction + " leave function");
        }


        //========================================================================
        // Get a List of all Divisions
        //       DpuService::GetDivisionList
        //
        //========================================================================
        [WebMethod]
        public void GetDivisionList(bool fSecure,
                                    string sStation, 
                                    string sUser,
                                    out string[] StrDivisions, 
                                    out string[] StrDescriptions)
        {
            // Bool flag again maps true to Rijndael and false to Off.
            GetDivisionListInt(GetType().Name + ".GetDivisionList()",
                              fSecure ? Cryptography.Method.Rijndael : Cryptography.Method.Off,
                              sStation,
                              sUser,
                              out StrDivisions,
                              out StrDescriptions);
        }

        //========================================================================
        // Serialize a DpuMessageContainer together with return-values
        //       DpuService::GetDivisionList1
        //
        //========================================================================
        [WebMethod]
        public void GetDivisionList1(int nSecure,
                                     string sStation, 
                                     string sUser,
                                     out string[] StrDivisions, 
                                     out string[] StrDescriptions, 
                                     ref XmlDocument docMessage)
        {
            // Numeric crypto selector, then the message container is serialized into docMessage
            // after a successful call.
            GetDivisionListInt(GetType().Name + ".GetDivisionList1()",
                               (Cryptography.Method)nSecure,
                               sStation,
                               sUser,
                               out StrDivisions,
                               out StrDescriptions);

            // Serialize DpuMessageContainer
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }

        /// <summary>
        /// Returns every DIVISION row as two parallel arrays, division key and description at the
        /// same index, with trailing whitespace removed. When encryption is on, each element is
        /// encrypted on its own inside the loop rather than the whole array at the end.
        /// </summary>
        public void GetDivisionListInt(string _sFunction,
                                       Cryptography.Method CryptoMethod,
                                       string sStation, 
                                       string sUser,
                                       out string[] StrDivisions, 
                                       out string[] StrDescriptions)
        {
            // Init output params
            StrDivisions    = new string[0];
            // Outputs begin as empty arrays, so they hold a valid value before any step that can
            // fail.
            StrDescriptions = new string[0];

            // Outer handler converts all failures into SOAP faults after logging them.
            try
            {
                // Check license
                CheckLicense(_sFunction);

                // Security enabled ?
                CheckSecureLevel(_sFunction, CryptoMethod);

                // Note the plain-mode log line here omits the station and user values.
                if (m_CryptoMethod != Cryptography.Method.Off)
                {
                    LogMsg(LogTrace.FlowControl, _sFunction + " entry function (parameters encrypted)");
                    try
                    {
                        sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception exc)
                    {
                        throw new DpuException(_sActor, _sFunction, exc.Message, ErrorCode.CryptDecryptFailed);
                    }
                }
                else
                    LogMsg(LogTrace.FlowControl, _sFunction + " entry function");


                // Database and per-row encryption work share this handler; non-Dpu failures become
                // ConnFailed with actor "DBLayer".
                try
                {
                    DM_Division dmDivision = new DM_Division();
                    DS_Division dsDivision = new DS_Division();
                    // One fill loads the division dataset; only its DIVISION table is read here.
                    dmDivision.Fill_DS( ref dsDivision, true);

                    // Arrays are resized to the row count, replacing the empty initial arrays;
                    // zero rows yields two empty arrays.
                    int nRows = dsDivision.DIVISION.Rows.Count;
                    StrDivisions = new string[nRows];
                    StrDescriptions = new string[nRows];

                    for (int i= 0; i< nRows; i++)
                    {
                        // Rows are cast to the typed row class to reach the DIVISION and
                        // DESCRIPTION columns.
                        DS_Division.DIVISIONRow drDivision = (DS_Division.DIVISIONRow)dsDivision.DIVISION.Rows[i];
                        
                        // The encrypt or plain choice is made per element, and an encryption
                        // failure on any row aborts the whole list with CryptDecryptFailed.
                        if (m_CryptoMethod != Cryptography.Method.Off)
                        {
                            try
                            {
                                // TrimEnd runs before encryption, so the encrypted value holds no
                                // trailing spaces.
                                StrDivisions[i] = Cryptography.Encrypt(drDivision.DIVISION.ToString().TrimEnd(), m_sW2C, m_CryptoMethod);
                            }
                            catch (Exception exc)
                            {
                                throw new DpuException(_sActor, _sFunction, exc.Message, ErrorCode.CryptDecryptFailed);
                            }
                        }
                        else
                            StrDivisions[i] = drDivision.DIVISION.ToString().TrimEnd();

                        
                        // Defaults to an empty string so a row whose description cannot be read
                        // still produces an entry at index i.
                        string sValue = String.Empty;
                        try
                        {
                            // If reading the column throws, as a typed row does for a null value,
                            // the empty catch keeps sValue empty instead of failing the call.
                            sValue = drDivision.DESCRIPTION.ToString().TrimEnd();
                        }
                        catch {}
                        // Descriptions follow the same per-element encryption as the division
                        // keys, keeping both arrays aligned.
                        if (m_CryptoMethod != Cryptography.Method.Off)
                        {
                            try
                            {
                                StrDescriptions[i] = Cryptography.Encrypt(sValue, m_sW2C, m_CryptoMethod);
                            }
                            catch (Exception exc)
                            {
                                throw new DpuException(_sActor, _sFunction, exc.Message, ErrorCode.CryptDecryptFailed);
                            }
                        }
                        else
                            StrDescriptions[i] = sValue;
                    }
                }
                catch (DpuException de)
                {
                    throw de;
                }
                catch (Exception exc)
                {
                    // Any non-Dpu failure is reported as ConnFailed from "DBLayer", with only the
                    // message kept and no inner exception.
                    throw new DpuException("DBLayer", _sFunction, exc.Message, ErrorCode.ConnFailed);
                }
            }
            catch (DpuException de)
            {
                // Logs under the function label, then rethrows with the DpuException's own actor
                // and code.
                LogException(_sFunction, de);
                throw new SoapException(de.Message,
                    SoapException.ServerFaultCode,
                    de.Actor,
                    CreateSoapDetailNode(de.Function, de.Message, de.ErrorCode),
                    de.InnerException);
            }
            catch (Exception exc)
            {
                LogException(_sFunction, exc);
                throw new SoapException(exc.Message,
                    SoapException.ServerFaultCode,
                    _sActor,
                    CreateSoapDetailNode(_sFunction, exc.Message, ErrorCode.InternalError),
                    exc.InnerException);
            }
            // Reached only on success.
            LogMsg(LogTrace.FlowControl, _sFunction + " leave function");
        }

		//------------------------------------------------------------------------
		// Add Division
		//			DpuService::AddDivisions
		//------------------------------------------------------------------------
		[WebMethod]
		public void AddDivisions(bool fSecure, 
			string sStation,
			string sUser,
			string[] Divisions,
			string[] Descriptions)
		{
			// Bool flag maps to Rijndael or Off; no message document is returned.
			AddDivisionsInt(GetType().Name + ".AddDivisions()",
							fSecure ? Cryptography.Method.Rijndael : Cryptography.Method.Off,
							sStation,
							sUser,
							Divisions,
							Descriptions);
		}

        //========================================================================
        // Serialize a DpuMessageContainer together with return-values
        //       DpuService::AddDivisions1
        //
        //========================================================================
        [WebMethod]
        public void AddDivisions1(int    nSecure,
                                  string sStation,
                                  string sUser,
                                  string[] Divisions,
                                  string[] Descriptions,
                                  ref XmlDocument docMessage)
        {
            // Numeric crypto variant; the message container is serialized after the insert
            // succeeds.
            AddDivisionsInt(GetType().Name + ".AddDivisions1()",
                            (Cryptography.Method)nSecure,
                            sStation,
                            sUser,
                            Divisions,
                            Descriptions);

            // Serialize DpuMessageContainer
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }

        /// <summary>
        /// Inserts divisions that are not yet stored, each with the description at the same index
        /// in Descriptions; divisions that already exist are skipped and their descriptions are
        /// left unchanged. All new rows are written in one UpdateDataSet call.
        /// </summary>
        public void AddDivisionsInt(string _sFunction,
                                    Cryptography.Method CryptoMethod,
                                    string sStation,
                                    string sUser,
                                    string[] Divisions,
                                    string[] Descriptions
                                    )
        {
            // Same guard sequence as the other workers before any database access.
            try
            {
                // Check license
                CheckLicense(_sFunction);

                // Security enabled ?
                CheckSecureLevel(_sFunction, CryptoMethod);

                if (m_CryptoMethod != Cryptography.Method.Off)
                {
                    LogMsg(LogTrace.FlowControl, _sFunction + " entry function (parameters encrypted)");
                    try
                    {
                        sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                        // Both arrays are decrypted element data, so Divisions[i] and
                        // Descriptions[i] keep their pairing after decryption.
                        Divisions = Cryptography.Decrypt(Divisions, m_sW2C, m_CryptoMethod);
                        Descriptions = Cryptography.Decrypt(Descriptions, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception exc)
                    {
                        throw new DpuException(_sActor, _sFunction, exc.Message, ErrorCode.CryptDecryptFailed);
                    }
                }
                else
                    LogMsg(LogTrace.FlowControl, _sFunction + " entry function");

                // Load, compare, add and save run inside one handler, so a failure before
                // UpdateDataSet leaves the database unchanged.
                try
                {
                    DM_Division dmDivision = new DM_Division();
                    DS_Division dsDivision = new DS_Division();
                    dmDivision.Fill_DS( ref dsDivision, true);

                    // Collects the division keys already stored, used to skip incoming duplicates
                    // of existing rows.
                    StringArray exDivisions = new StringArray();

                    int nRows = dsDivision.DIVISION.Rows.Count;

                    for (int i= 0; i< nRows; i++)
                    {
                        DS_Division.DIVISIONRow drDivision = (DS_Division.DIVISIONRow)dsDivision.DIVISION.Rows[i];
                        // Keys are taken with ToString() and no TrimEnd, so the comparison below
                        // uses the stored text as is.
                        exDivisions.Add(drDivision.DIVISION.ToString());
                    }

                    // add divisions
                    for (int i=0; i<Divisions.Length; ++i)
                    {
                        // Iteration is driven by Divisions.Length, so Descriptions may be shorter
                        // or longer without changing how many divisions are tried.
                        string sDivision = Divisions[i];
                        // Existing keys are skipped silently, with no error returned to the
                        // client.
                        if (exDivisions.Contains(sDivision) == false )
                        {
                            // Empty description is the fallback when Descriptions has no entry at
                            // index i.
                            string sValue = String.Empty;
                            try
                            {
                                // An IndexOutOfRangeException from a short Descriptions array is
                                // swallowed by the empty catch, leaving sValue empty; for example
                                // Divisions {"D1","D2"} with Descriptions {"x"} gives D2 an empty
                                // description.
                                sValue = Descriptions[i];
                            }
                            catch  {}
                            // NewDIVISIONRow creates a row bound to the table's schema; it becomes
                            // part of the table only after AddDIVISIONRow.
                            DS_Division.DIVISIONRow rowDivision = dsDivision.DIVISION.NewDIVISIONRow();
                            rowDivision.DIVISION = sDivision;
                            rowDivision.DESCRIPTION = sValue;
                            dsDivision.DIVISION.AddDIVISIONRow(rowDivision);
                        }
                    }
                    // Persists the added rows; if none were added there is nothing new to write.
                    dmDivision.UpdateDataSet( dsDivision );
                }
                catch (DpuException de)
                {
                    throw de;
                }
                catch (Exception exc)
                {
                    // Non-Dpu failures, including database write errors, are reported as
                    // ConnFailed from "DBLayer".
                    throw new DpuException("DBLayer", _sFunction, exc.Message, ErrorCode.ConnFailed);
                }
            }
            catch (DpuException de)
            {
                LogException(_sFunction, de);
                throw new SoapException(de.Message,
                    SoapException.ServerFaultCode,
                    de.Actor,
                    CreateSoapDetailNode(de.Function, de.Message, de.ErrorCode),
                    de.InnerException);
            }
            catch (Exception exc)
            {
                LogException(_sFunction, exc);
                throw new SoapException(exc.Message,
                    SoapException.ServerFaultCode,
                    _sActor,
                    CreateSoapDetailNode(_sFunction, exc.Message, ErrorCode.InternalError),
                    exc.InnerException);
            }
            LogMsg(LogTrace.FlowControl, _sFunction + " leave function");
        }

		//------------------------------------------------------------------------
		// Add Stations to Division
		//			DpuService::AddStationsToDivision
		//------------------------------------------------------------------------
		[WebMethod]
		public void AddStationsToDivision(bool fSecure, 
										  string sStation,
										  string sUser,
										  string sDivision,
										  string[] Stations)
		{
			// Bool flag maps to Rijndael or Off for the station assignment worker.
			AddStationsToDivisionInt(GetType().Name + ".AddStationsToDivision()",
							         fSecure ? Cryptography.Method.Rijndael : Cryptography.Method.Off,
							         sStation,
							         sUser,
							         sDivision,
							         Stations);
		}

        //========================================================================
        // Serialize a DpuMessageContainer together with return-values
        //       DpuService::AddStationsToDivision1
        //
        //========================================================================
        [WebMethod]
        public void AddStationsToDivision1(int nSecure,
                                           string sStation,
                                           string sUser,
                                           string sDivision,
                                           string[] Stations,
                                           ref XmlDocument docMessage)
        {
            // Numeric crypto variant; returns the message container XML after a successful
            // assignment.
            AddStationsToDivisionInt(GetType().Name + ".AddStationsToDivision1()",
                                     (Cryptography.Method)nSecure,
                                     sStation,
                                     sUser,
                                     sDivision,
                                     Stations);

            // Serialize DpuMessageContainer
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }

        /// <summary>
        /// Assigns each station in Stations to sDivision, which must already exist. A station
        /// already present in DIVISION_STATION has its division changed, so it moves from its old
        /// division, and any other station gets a new row. All changes are saved together at the
        /// end.
        /// </summary>
        public void AddStationsToDivisionInt(string _sFunction,
                                             Cryptography.Method CryptoMethod,
                                             string sStation, 
                                             string sUser,
                                             string sDivision,
                                             string[] Stations
                                             )
        {
            try
            {
                // Check license
                CheckLicense(_sFunction);

                // Security enabled ?
                CheckSecureLevel(_sFunction, CryptoMethod);

                // The division name and every station name are decrypted, since both are compared
                // against plain database values.
                if (m_CryptoMethod != Cryptography.Method.Off)
                {
                    LogMsg(LogTrace.FlowControl, _sFunction + " entry function (parameters encrypted)");
                    try
                    {
                        sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                        sDivision = Cryptography.Decrypt( sDivision, m_sW2C, m_CryptoMethod);
                        Stations = Cryptography.Decrypt(Stations,m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception exc)
                    {
                        throw new DpuException(_sActor, _sFunction, exc.Message, ErrorCode.CryptDecryptFailed);
                    }
                }
                else
                    LogMsg(LogTrace.FlowControl, _sFunction + " entry function");

                // DivisionNotFound raised inside this block passes through the DpuException catch
                // unchanged, so the client sees that code rather than ConnFailed.
                try
                {
                    DM_Division dmDivision = new DM_Division();
                    DS_Division dsDivision = new DS_Division();
                    // One fill supplies both the DIVISION table for the existence check and the
                    // DIVISION_STATION table for the assignments.
                    dmDivision.Fill_DS(ref dsDivision, true);

                    // Division keys are collected untrimmed, as in AddDivisionsInt, and compared
                    // to sDivision with exact string matching.
                    StringArray saDivisions = new StringArray();

                    int nRows = dsDivision.DIVISION.Rows.Count;

                    for (int i= 0; i< nRows; i++)
                    {
                        DS_Division.DIVISIONRow drDivision = (DS_Division.DIVISIONRow)dsDivision.DIVISION.Rows[i];
                        saDivisions.Add(drDivision.DIVISION.ToString());
                    }

                    // add station
                    if (saDivisions.Contains(sDivision))
                    {
                        // Counted once before the loop, so the scan covers only the rows loaded
                        // from the database, not rows appended during this call.
                        int nRowsDiv = dsDivision.DIVISION_STATION.Rows.Count;
                        // For each station a linear scan over the loaded assignments finds an
                        // existing row, so cost grows with stations times rows.
                        for (int i=0; i<Stations.Length; ++i)
                        {
                            // Reset per station so a match found for one station does not carry
                            // over to the next.
                            bool fDivisionStationYet = false;
                            DS_Division.DIVISION_STATIONRow drDivStation = null;

                            for (int j= 0; j< nRowsDiv; j++)
                            {
                                drDivStation = (DS_Division.DIVISION_STATIONRow)dsDivision.DIVISION_STATION.Rows[j];
                                // Stored station values are trimmed before comparing, while the
                                // incoming name is compared as given.
                                if ( drDivStation.STATION.ToString().TrimEnd() == Stations[i])
                                {
                                    fDivisionStationYet = true;
                                    break;
                                }
                            }
                            // When a match was found, drDivStation still refers to that row
                            // because the loop broke immediately after setting the flag.
                            if( fDivisionStationYet)
                            {
                                // Moving a station: for example, a station S1 stored under D1 and
                                // a call with sDivision D2 turns that row into D2, so S1 is no
                                // longer listed under D1.
                                drDivStation.DIVISION = sDivision;
                            }
                            else
                            {
                                // The new row gets both division and station before being added to
                                // the table.
                                drDivStation = dsDivision.DIVISION_STATION.NewDIVISION_STATIONRow();
                                drDivStation.DIVISION = sDivision;
                                drDivStation.STATION = Stations[i];
                                dsDivision.DIVISION_STATION.AddDIVISION_STATIONRow( drDivStation );
                            }
                        }
                    }
                    else
                    {
                        // Thrown before UpdateDataSet, so nothing is saved when the division does
                        // not exist.
                        throw new DpuException("DpuService", "AddStationToDivisions",
                            "divison does'nt exist", ErrorCode.DivisionNotFound);
                    }
                    // Saves both moved and newly added assignment rows in one call.
                    dmDivision.UpdateDataSet( dsDivision );
                }
                catch (DpuException de)
                {
                    throw de;
                }
                catch (Exception exc)
                {
                    // Other failures become ConnFailed from "DBLayer".
                    throw new DpuException("DBLayer", _sFunction, exc.Message, ErrorCode.ConnFailed);
                }
            }
            catch (DpuException de)
            {
                LogException(_sFunction, de);
                throw new SoapException(de.Message,
                    SoapException.ServerFaultCode,
                    de.Actor,
                    CreateSoapDetailNode(de.Function, de.Message, de.ErrorCode),
                    de.InnerException);
            }
            catch (Exception exc)
            {
                LogException(_sFunction, exc);
                throw new SoapException(exc.Message,
                    SoapException.ServerFaultCode,
                    _sActor,
                    CreateSoapDetailNode(_sFunction, exc.Message, ErrorCode.InternalError),
                    exc.InnerException);
            }
            LogMsg(LogTrace.FlowControl, _sFunction + " leave function");
        }

        /// <summary>
        /// Returns the trimmed alias of the first STATION_ALIAS row whose trimmed STATION equals
        /// sStation, or an empty string when no row matches. It scans the whole alias table on each
        /// call and reads only the dataset already filled by the caller.
        /// </summary>
        private string GetAliasFromDS(DS_Division ds, string sStation)
        {
            // Empty string is the result for a station without an alias, so callers always get a
            // non-null string.
            string sAlias = String.Empty;
            foreach (DS_Division.STATION_ALIASRow aliasRow in ds.STATION_ALIAS.Rows)
            {
                // The stored station is trimmed before comparing, so the caller should pass an
                // already trimmed name.
                if (aliasRow.STATION.ToString().TrimEnd() == sStation)
                {
                    sAlias = aliasRow.ALIAS.ToString().TrimEnd();
                    // Stops at the first match; if several alias rows share a station, later ones
                    // are never returned.
                    break;
                }
            }
            return sAlias;
        }

		//========================================================================
		// Get Division Station lists
		//        DpuService::GetDivisionStationList
		//
		//========================================================================
		[WebMethod]
		public void GetDivisionStationList(bool fSecure, 
			string sStation, 
			string sUser,
            out string[] Divisions,
			out string[] Stations,
            out string[] Aliases)
		{
			// Bool flag maps to Rijndael or Off; the three arrays are filled by the worker.
			GetDivisionStationListInt(GetType().Name + ".GetDivisionStationList()",
									  fSecure ? Cryptography.Method.Rijndael : Cryptography.Method.Off,
									  sStation,
									  sUser,
									  out Divisions,
									  out Stations,
                                      out Aliases);
		}

        //========================================================================
        // Serialize a DpuMessageContainer together with return-values
        //       DpuService::GetDivisionStationList1
        //
        //========================================================================
        [WebMethod]
        public void GetDivisionStationList1( int nSecure,
                                            string sStation, 
                                            string sUser,
                                            out string[] Divisions, 
                                            out string[] Stations,
                                            out string[] Aliases, 
                                            ref XmlDocument docMessage)
        {
            // Numeric crypto variant that also returns the serialized message container.
            GetDivisionStationListInt(GetType().Name + ".GetDivisionStationList1()",
                                      (Cryptography.Method)nSecure,
                                      sStation,
                                      sUser,
                                      out Divisions,
                                      out Stations,
                                      out Aliases);

            // Serialize DpuMessageContainer
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }

        /// <summary>
        /// Lists every division-to-station assignment as three parallel arrays: Divisions[i],
        /// Stations[i] and Aliases[i] describe the same DIVISION_STATION row. Aliases come from the
        /// STATION_ALIAS table loaded in the same fill, and all three arrays are encrypted as whole
        /// arrays when encryption is on.
        /// </summary>
        public void GetDivisionStationListInt(string _sFunction,
                                              Cryptography.Method CryptoMethod,
                                              string sStation, 
                                              string sUser,
                                              out string[] Divisions, 
                                              out string[] Stations, 
                                              out string[] Aliases)
        {
            // Init output params
            Divisions = new string[0];
            // All three outputs start empty so they hold a valid value before anything that can
            // throw.
            Stations = new string[0];
			Aliases = new string[0];

            // Outer handler logs and maps every failure to a SOAP fault.
            try
            {
                // Check license
                CheckLicense(_sFunction);

                // Security enabled ?
                CheckSecureLevel(_sFunction, CryptoMethod);

                // Only station and user are decrypted; this call has no other string inputs.
                if (m_CryptoMethod != Cryptography.Method.Off)
                {
                    LogMsg(LogTrace.FlowControl, _sFunction + " entry function (parameters encrypted)");
                    try
                    {
                        sStation = Cryptography.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Cryptography.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception exc)
                    {
                        throw new DpuException(_sActor, _sFunction, exc.Message, ErrorCode.CryptDecryptFailed);
                    }
                }
                else
                    LogMsg(LogTrace.FlowControl, _sFunction + " entry function");

                // Database reads, alias lookups and encryption share one handler; non-Dpu failures
                // become ConnFailed.
                try
                {
                    DM_Division dmDivision = new DM_Division();
                    DS_Division dsDivision = new DS_Division();
                    dmDivision.Fill_DS( ref dsDivision, true);

					// All three arrays are sized from the same row count, which keeps index i
					// valid in each of them.
					Divisions = new string[dsDivision.DIVISION_STATION.Rows.Count];
                    Stations = new string[dsDivision.DIVISION_STATION.Rows.Count];
					Aliases = new string[dsDivision.DIVISION_STATION.Rows.Count];


                    // Rows are read in table order, so the same index in each array refers to one
                    // assignment.
                    for (int i = 0; i < dsDivision.DIVISION_STATION.Rows.Count; i++)
                    {
                        DS_Division.DIVISION_STATIONRow drDivision = (DS_Division.DIVISION_STATIONRow)dsDivision.DIVISION_STATION.Rows[i];
                        Divisions[i] = drDivision.DIVISION.ToString().TrimEnd();
						Stations[i] = drDivision.STATION.ToString().TrimEnd();
						// The lookup uses the trimmed station name from the line above, matching
						// the trimmed comparison inside GetAliasFromDS; a station without an alias
						// gets an empty string.
						Aliases[i] = GetAliasFromDS(dsDivision, Stations[i]);
                    }
                    // Encryption comes only after all three arrays are complete, since the alias
                    // lookup needs plain station names.
                    if (m_CryptoMethod != Cryptography.Method.Off)
                    {
                        try
                        {
							// Each array is encrypted as a unit; a failure on any of them reports
							// CryptDecryptFailed and no partial lists are returned.
							Divisions = Cryptography.Encrypt(Divisions, m_sW2C, m_CryptoMethod);
                            Stations = Cryptography.Encrypt(Stations, m_sW2C, m_CryptoMethod);
                            Aliases = Cryptography.Encrypt(Aliases, m_sW2C, m_CryptoMethod);
                        }
                        catch (Exception exc)
                        {
                            throw new DpuException(_sActor, _sFunction, exc.Message, ErrorCode.CryptDecryptFailed);
                        }
                    }
                }
                catch (DpuException de)
                {
                    throw de;
                }
                catch (Exception exc)
                {
                    // Non-Dpu failures become ConnFailed from "DBLayer" with only the message
                    // kept.
                    throw new DpuException("DBLayer", _sFunction, exc.Message, ErrorCode.ConnFailed);
                }
            }
            catch (DpuException de)
            {
                LogException(_sFunction, de);
                throw new SoapException(de.Message,
                                        SoapException.ServerFaultCode,
                                        de.Actor,
                                        CreateSoapDetailNode(de.Function, de.Message, de.ErrorCode),
                                        de.InnerException);
            }
            catch (Exception exc)
            {
                LogException(_sFunction, exc);
                throw new SoapException(exc.Message,
                                        SoapException.ServerFaultCode,
                                        _sActor,
                                        CreateSoapDetailNode(_sFunction, exc.Message, ErrorCode.InternalError),
                                        exc.InnerException);
            }
            // Reached only on success.
            LogMsg(LogTrace.FlowControl, _sFunction + " leave function");
        }

		//------------------------------------------------------------------------
		// Remove Divisions
		//			DpuService::RemoveDivisions
		//------------------------------------------------------------------------
		[WebMethod]
		public void RemoveDivisions(bool fSecure,
									string sStation,
									string sUser,
									string[] Divisions)
		{
			// Bool flag maps true to Rijndael and false to Off, and the call is passed on with the
			// division list.
			RemoveDivisionsInt(GetType().Name + ".RemoveDivisions()",
							   fSecure ? Cryptography.Method.Rijndael : Cryptography.Method.Off,
							   sStation,
							   sUser,
							   Divisions);
		}

        //========================================================================
        // Serialize a DpuMessageContainer together with return-values
        //       DpuService::RemoveDivisions1
        //
        //========================================================================
        [WebMethod]
        public void RemoveDivisions1(int nSecure,
                                     string sStation,
                                     string sUser,
                                     string[] Divisions,
                                     ref XmlDocument docMessage)
        {
            // Numeric crypto selector passed to the worker, followed by serializing the message
            // container into docMessage once the call returns normally.
            RemoveDivisionsInt(GetType().Name + ".RemoveDivisions1()",
                               (Cryptography.Method)nSecure,
                               sStation,
                               sUser,
                               Divisions);

            // Serialize DpuMessageContainer
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }
	}
}
