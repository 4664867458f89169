using System;
using System.Xml;
using System.Xml.Serialization;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using RentaRo.Crypto;
using RentaRo.ErrorCodes;
using RentaRo.HelpClasses;
using RentaRo.Exceptions;
using RentaRo.Messaging;
using RentaRo.Logger;
using RentaRo.EncodingUtilities;

using DBLayer;
using DBLayer.DataManager;
using DBLayer.ProgDataTableAdapters;
using System.Data.Common;
using System.Data.SqlClient;
using Crypto = RentaRo.Crypto.Cryptography;


namespace DpuWebServiceLayer
{
    /// <summary>
    /// G-Variable-Funktionen
    /// </summary>
    public partial class DpuService : System.Web.Services.WebService
    {
        public void RemoveDivisionsInt(string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod, string sStation, string sUser, string[] Divisions)
        {
            try
            {
                CheckLicense(_sFunction);
                CheckSecureLevel(_sFunction, CryptoMethod);

                if (m_CryptoMethod != Crypto.Method.none)
                {
                    LogMsg(MessageFilter.Soap, _sFunction + " entry function (parameters encrypted)");
                    try
                    {
                        sStation = Crypto.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Crypto.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                        Divisions = Crypto.Decrypt(Divisions, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception ex)
                    {
                        throw new DpuException(_sActor, _sFunction, ex.Message, ErrorCode.wsCryptFailed);
                    }
                }
                else
                {
                    LogMsg(MessageFilter.Soap, _sFunction + " entry function");
                }

                try
                {
                    DM_Division oDivision = new DM_Division();
                    DS_Division oDS_Division = new DS_Division();

                    //READ DATA
                    oDivision.Fill_DS(ref oDS_Division, true);
                    
                    //REMOVE DIVISION
                    foreach (DS_Division.DIVISIONRow oDivisionRow in oDS_Division.DIVISION.Rows)
                    {
                        foreach (string sDivision in Divisions)
                        {
                            if (oDivisionRow.DIVISION.ToString().TrimEnd() == sDivision)
                            {
                                oDivisionRow.Delete();
                                break;
                            }
                        }                    
                    }

                    foreach (DS_Division.DIVISION_STATIONRow oDivisionStationRow in oDS_Division.DIVISION_STATION.Rows)
                    {
                        foreach (string sDivision in Divisions)
                        {
                            if (oDivisionStationRow.DIVISION.ToString().TrimEnd() == sDivision)
                            {
                                oDivisionStationRow.Delete();
                                break;
                            }
                        }
                    }

                    oDivision.UpdateDataSet(oDS_Division);

                }
                catch (DpuException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    throw new DpuException("DBLayer", _sFunction, ex.Message, ErrorCode.dbReadWriteData);
                }
            }
            catch (DpuException ex)
            {
                LogException(_sFunction, ex);
                throw new SoapException(ex.Message, SoapException.ServerFaultCode, ex.Actor, CreateSoapDetailNode(ex.Function, ex.Message, ex.ErrorCode), ex.InnerException);
            }
            catch (Exception ex)
            {
                LogException(_sFunction, ex);
                throw new SoapException(ex.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode(_sFunction, ex.Message, ErrorCode.resultCodeUnknownError), ex.InnerException);
            }

            LogMsg(MessageFilter.Soap, _sFunction + " leave function");
        }
        

        public void ChangeDivisionsInt(string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod, string sStation, string sUser, string sDivisionOld, string sDivisionNew, string sDescription)
        {
            try
            {
                CheckLicense(_sFunction);
                CheckSecureLevel(_sFunction, CryptoMethod);

                if (m_CryptoMethod != Crypto.Method.none)
                {
                    LogMsg(MessageFilter.Soap, _sFunction + " entry function (parameters encrypted)");
                    try
                    {
                        sStation = Crypto.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Crypto.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                        sDivisionOld = Crypto.Decrypt(sDivisionOld, m_sW2C, m_CryptoMethod);
                        sDivisionNew = Crypto.Decrypt(sDivisionNew, m_sW2C, m_CryptoMethod);
                        sDescription = Crypto.Decrypt(sDescription, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception ex)
                    {
                        throw new DpuException(_sActor, _sFunction, ex.Message, ErrorCode.wsCryptFailed);
                    }
                }
                else
                {
                    LogMsg(MessageFilter.Soap, _sFunction + " entry function");
                }

                try
                {
                    bool fDivisionChanged = (sDivisionOld != sDivisionNew);
                    DM_Division oDivision = new DM_Division();
                    DS_Division oDS_Division = new DS_Division();

                    //READ DATA
                    oDivision.Fill_DS(ref oDS_Division, true);

                    //MODIFY DIVISION DATA
                    bool fFound = false;
                    foreach (DS_Division.DIVISIONRow oDivisionRow in oDS_Division.DIVISION.Rows)
                    {
                        if (oDivisionRow.DIVISION.ToString().TrimEnd() == sDivisionOld)
                        {
                            oDivisionRow.DIVISION = sDivisionNew;
                            oDivisionRow.DESCRIPTION = sDescription;
                            fFound = true;
                        }
                    }

                    if (!fFound)
                    {
                        throw new DpuException(_sActor, _sFunction, "division to change does not exist", ErrorCode.wsDivisionNotExist);
                    }

                    if (fDivisionChanged)
                    {
                        //SAME OPERATION FOR WORKPLACES
                        DM_Division oDivisionStation = new DM_Division();
                        DS_Division oDS_DivisionStation = new DS_Division();
                        oDivisionStation.Fill_DS(ref oDS_DivisionStation, true);

                        foreach (DS_Division.DIVISION_STATIONRow oDivisionStationRow in oDS_DivisionStation.DIVISION_STATION.Rows)
                        {
                            if (oDivisionStationRow.DIVISION.ToString().TrimEnd() == sDivisionOld)
                            {
                                oDivisionStationRow.DIVISION = sDivisionNew;
                            }
                        }

                        oDivisionStation.UpdateDataSet(oDS_DivisionStation);
                    }

                    //WRITE DATA
                    oDivision.UpdateDataSet(oDS_Division);
                }
                catch (DpuException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    throw new DpuException("DBLayer", _sFunction, ex.Message, ErrorCode.dbReadWriteData);
                }
            }
            catch (DpuException ex)
            {
                LogException(_sFunction, ex);
                throw new SoapException(ex.Message, SoapException.ServerFaultCode, ex.Actor, CreateSoapDetailNode(ex.Function, ex.Message, ex.ErrorCode), ex.InnerException);
            }
            catch (Exception ex)
            {
                LogException(_sFunction, ex);
                throw new SoapException(ex.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode(_sFunction, ex.Message, ErrorCode.resultCodeUnknownError), ex.InnerException);
            }

            LogMsg(MessageFilter.Soap, _sFunction + " leave function");
        }


        /// <summary>
        /// change name or description of an division
        /// </summary>
        /// <param name="fSecure">
        /// if false, plain text will be sent. Value will be sent as text. E.g for PYTH functions.
        /// if true, values will be encryped before sending via a SOAP message.
        /// </param>
        /// <param name="sStation">device ID (default "PYTH")</param>
        /// <param name="sUser">user ID (workplace ID, default "PYTH")</param>
        [WebMethod]
        public void ChangeDivisions(bool fSecure, string sStation, string sUser, string sDivisionOld, string sDivisionNew, string sDescription)
        {
            Crypto.Method CryptoMethod = Crypto.Method.none;
            if (fSecure)
            {
                CryptoMethod = Crypto.Method.rc2;
            }

            ChangeDivisionsInt(this.GetType().Name + ".ChangeDivisions()", CryptoMethod, sStation, sUser, sDivisionOld, sDivisionNew, sDescription);
        }
        

        /// <summary>
        /// change name or description of an division
        /// </summary>
        /// <param name="fSecure">
        /// if false, plain text will be sent. Value will be sent as text. E.g for PYTH functions.
        /// if true, values will be encryped before sending via a SOAP message.
        /// </param>
        /// <param name="sStation">device ID (default "PYTH")</param>
        /// <param name="sUser">user ID (workplace ID, default "PYTH")</param>
        /// <param name="docMessage">message document object</param>
        [WebMethod]
        public void ChangeDivisions1(int nSecure, string sStation, string sUser, string sDivisionOld, string sDivisionNew, string sDescription, ref XmlDocument docMessage)
        {
            Crypto.Method CryptoMethod = (RentaRo.Crypto.Cryptography.Method)nSecure;
            ChangeDivisionsInt(this.GetType().Name + ".ChangeDivisions1()", CryptoMethod, sStation, sUser, sDivisionOld, sDivisionNew, sDescription);

            // Append Logmessage
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }


        public void RemoveStationsFromDivisionInt(string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod, string sStation, string sUser, string sDivision, string[] Stations)
        {
            try
            {
                CheckLicense(_sFunction);
                CheckSecureLevel(_sFunction, CryptoMethod);

                if (m_CryptoMethod != Crypto.Method.none)
                {
                    LogMsg(MessageFilter.Soap, _sFunction + " entry function (parameters encrypted)");
                    try
                    {
                        sStation = Crypto.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Crypto.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                        sDivision = Crypto.Decrypt(sDivision, m_sW2C, m_CryptoMethod);
                        Stations = Crypto.Decrypt(Stations, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception ex)
                    {
                        throw new DpuException(_sActor, _sFunction, ex.Message, ErrorCode.wsCryptFailed);
                    }
                }
                else
                {
                    LogMsg(MessageFilter.Soap, _sFunction + " entry function");
                }

                try
                {
                    DM_Division oDivision = new DM_Division();
                    DS_Division oDS_Division = new DS_Division();

                    //READ DATA
                    oDivision.Fill_DS(ref oDS_Division, true);

                    //REMOVE STATIONS
                    StringArray oStations = new StringArray(Stations);
                    foreach (DS_Division.DIVISION_STATIONRow oDivisionStationRow in oDS_Division.DIVISION_STATION.Rows)
                    {
                        if (oStations.Contains(oDivisionStationRow.STATION.ToString().TrimEnd()) &&
                            oDivisionStationRow.DIVISION.ToString().TrimEnd() == sDivision)
                        {
                            oDivisionStationRow.Delete();
                        }
                    }

                    oDivision.UpdateDataSet(oDS_Division);

                }
                catch (DpuException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    throw new DpuException("DBLayer", _sFunction, ex.Message, ErrorCode.dbReadWriteData);
                }
            }
            catch (DpuException ex)
            {
                LogException(_sFunction, ex);
                throw new SoapException(ex.Message, SoapException.ServerFaultCode, ex.Actor, CreateSoapDetailNode(ex.Function, ex.Message, ex.ErrorCode), ex.InnerException);
            }
            catch (Exception ex)
            {
                LogException(_sFunction, ex);
                throw new SoapException(ex.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode(_sFunction, ex.Message, ErrorCode.resultCodeUnknownError), ex.InnerException);
            }

            LogMsg(MessageFilter.Soap, _sFunction + " leave function");
        }


        /// <summary>
        /// remove stations from their division assignments
        /// </summary>
        /// <param name="fSecure">
        /// if false, plain text will be sent. Value will be sent as text. E.g for PYTH functions.
        /// if true, values will be encryped before sending via a SOAP message.
        /// </param>
        /// <param name="sStation">device ID (default "PYTH")</param>
        /// <param name="sUser">user ID (workplace ID, default "PYTH")</param>
        [WebMethod]
        public void RemoveStationsFromDivision(bool fSecure, string sStation, string sUser, string sDivision, string[] Stations)
        {
            Crypto.Method CryptoMethod = Crypto.Method.none;
            if (fSecure)
            {
                CryptoMethod = Crypto.Method.rc2;
            }

            RemoveStationsFromDivisionInt(this.GetType().Name + ".RemoveStationsFromDivision()",
                                          CryptoMethod, sStation, sUser, sDivision, Stations);
        }


        /// <summary>
        /// remove stations from their division assignments
        /// </summary>
        /// <param name="fSecure">
        /// if false, plain text will be sent. Value will be sent as text. E.g for PYTH functions.
        /// if true, values will be encryped before sending via a SOAP message.
        /// </param>
        /// <param name="sStation">device ID (default "PYTH")</param>
        /// <param name="sUser">user ID (workplace ID, default "PYTH")</param>
        /// <param name="docMessage">message document object</param>
        [WebMethod]
        public void RemoveStationsFromDivision1(int nSecure, string sStation, string sUser, string sDivision, string[] Stations, ref XmlDocument docMessage)
        {
            Crypto.Method CryptoMethod = (RentaRo.Crypto.Cryptography.Method)nSecure;
            RemoveStationsFromDivisionInt(this.GetType().Name + ".RemoveStationsFromDivision1()",
                                          CryptoMethod, sStation, sUser, sDivision, Stations);

            // Append Logmessage
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }


        /// <summary>
        /// determines if service supports DivisionStation Feature
        /// </summary>
        /// <returns>true if DivisionStation-Feature is supported</returns>
        [WebMethod]
        public bool SupportDivisionStation()
        {
            string _sFunction = this.GetType().Name + ".SupportDivisionStation()";
            LogMsg(MessageFilter.Soap, _sFunction + " leave function");
            return true;
        }


        /// <summary>
        /// determines if service supports DivisionStation Feature
        /// </summary>
        /// <returns>true if DivisionStation-Feature is supported</returns>
        [WebMethod]
        public bool SupportDivisionStation1(int nCryptoMethod, string sStation, string sUser, ref XmlDocument docMessage)
        {
            try
            {
                sStation = Crypto.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                sUser = Crypto.Decrypt(sUser, m_sW2C, m_CryptoMethod);
            }
            catch
            {
                // no crypting filter required
            }

            // Append Logmessage
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
            
            string _sFunction = this.GetType().Name + ".SupportDivisionStation()";
            LogMsg(MessageFilter.Soap, _sFunction + " leave function");
            return true;
        }


        public void GetAliasesListInt(string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod,
                                      string sStation, string sUser, out string[] Stations, out string[] Aliaes)
        {
            Stations = new string[0];
            Aliaes   = new string[0];

            try
            {
                CheckLicense(_sFunction);
                CheckSecureLevel(_sFunction, CryptoMethod);

                if (m_CryptoMethod != Crypto.Method.none)
                {
                    LogMsg(MessageFilter.Soap, _sFunction + " entry function (parameters encrypted)");
                }
                else
                {
                    LogMsg(MessageFilter.Soap, _sFunction + " entry function");
                }

                try
                {
                    DM_Division oDivision = new DM_Division();
                    DS_Division oDS_Division = new DS_Division();

                    oDivision.Fill_DS(ref oDS_Division, true);

                    Stations = new string[oDS_Division.STATION_ALIAS.Rows.Count];
                    Aliaes   = new string[oDS_Division.STATION_ALIAS.Rows.Count];

                    int n = 0;             
                    foreach( DS_Division.STATION_ALIASRow oStationAliasRow in oDS_Division.STATION_ALIAS.Rows)
                    {
                        Stations[n] = oStationAliasRow.STATION.ToString().TrimEnd();
                        Aliaes[n] = oStationAliasRow.ALIAS.ToString().TrimEnd();
                        n++;
                    }
                }
                catch (DpuException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    throw new DpuException("DBLayer", _sFunction, ex.Message, ErrorCode.dbReadWriteData);
                }
            }
            catch (DpuException ex)
            {
                LogException(_sFunction, ex);
                throw new SoapException(ex.Message, SoapException.ServerFaultCode, ex.Actor, CreateSoapDetailNode(ex.Function, ex.Message, ex.ErrorCode), ex.InnerException);
            }
            catch (Exception ex)
            {
                LogException(_sFunction, ex);
                throw new SoapException(ex.Message, SoapException.ServerFaultCode, _sActor, CreateSoapDetailNode(_sFunction, ex.Message, ErrorCode.resultCodeUnknownError), ex.InnerException);
            }

            LogMsg(MessageFilter.Soap, _sFunction + " leave function");
        }


        /// <summary>
        /// retrieve all stations with assigned alias names
        /// </summary>
        /// <param name="fSecure">
        /// if false, plain text will be sent. Value will be sent as text. E.g for PYTH functions.
        /// if true, values will be encryped before sending via a SOAP message.
        /// </param>
        /// <param name="sStation">device ID (default "PYTH")</param>
        /// <param name="sUser">user ID (workplace ID, default "PYTH")</param>
        [WebMethod]
        public void GetAliasesList(bool fSecure, string sStation, string sUser, out string[] Stations, out string[] Aliaes)
        {
            Crypto.Method CryptoMethod = Crypto.Method.none;
            if (fSecure)
            {
                CryptoMethod = Crypto.Method.rc2;
            }


            GetAliasesListInt(this.GetType().Name + ".GetAliasesList()", CryptoMethod,sStation, sUser, out Stations, out Aliaes);
        }




        /// <summary>
        /// retrieve all stations with assigned alias names
        /// </summary>
        /// <param name="fSecure">
        /// if false, plain text will be sent. Value will be sent as text. E.g for PYTH functions.
        /// if true, values will be encryped before sending via a SOAP message.
        /// </param>
        /// <param name="sStation">device ID (default "PYTH")</param>
        /// <param name="sUser">user ID (workplace ID, default "PYTH")</param>
        /// <param name="docMessage">message document object</param>
        [WebMethod]
        public void GetAliasesList1(int nSecure, string sStation, string sUser, out string[] Stations, out string[] Aliaes,
                                    ref XmlDocument docMessage)
        {
            Crypto.Method CryptoMethod = (RentaRo.Crypto.Cryptography.Method)nSecure;

            GetAliasesListInt(this.GetType().Name + ".GetAliasesList1()", CryptoMethod, sStation, sUser, out Stations, out Aliaes);

            // Append Logmessage
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }


        public void SetGVariableInt(string _sFunction, Crypto.Method CryptoMethod, 
                                     string sStation, string sUser, 
                                     string sName, string sValue)
        {
            try
            {
                CheckLicense(_sFunction);
                CheckSecureLevel(_sFunction, CryptoMethod);

                // decode it if necessary
                if (m_CryptoMethod != Crypto.Method.none)
                {
                    LogMsg(MessageFilter.Soap, _sFunction + " entry function (parameters encrypted)");
                    try
                    {
                        sStation = Crypto.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Crypto.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                        sName = Crypto.Decrypt(sName, m_sW2C, m_CryptoMethod);
                        sValue = Crypto.Decrypt(sValue, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception ex)
                    {
                        throw new DpuException(_sActor, _sFunction, ex.Message, ErrorCode.wsCryptFailed);
                    }
                }
                else
                {
                    LogMsg(MessageFilter.Soap, _sFunction + " entry function", 
                           " sStation=\"", sStation,
                           "\" sUser=\"", sUser, 
                           "\" sName=\"", sName, "\" sValue=\"", sValue, "\"");
                }

                try
                {
                    DS_G_Variable oDSGVariable = new DS_G_Variable();
                    DM_G_Variable oGVariable = new DM_G_Variable();
                    DateTime lastChange = DpuDateTime.DBDateTime(DateTime.UtcNow);

                    oGVariable.Fill_DS(sName, ref oDSGVariable, true);

                    DS_G_Variable.G_VARIABLERow oGVariableRow = null;

                    if (oDSGVariable.G_VARIABLE.Rows.Count > 0)
                    {
                        oGVariableRow = (DS_G_Variable.G_VARIABLERow)oDSGVariable.G_VARIABLE.Rows[0];
                        oGVariableRow.VALUE = sValue;
                        oGVariableRow.STATION = sStation;
                        oGVariableRow.DPUUSER = sUser;
                        oGVariableRow.LASTCHANGE = lastChange;
                    }
                    else
                    {
                        //cause anew row
                        oGVariableRow = oDSGVariable.G_VARIABLE.NewG_VARIABLERow();
                        oGVariableRow.NAME = sName;
                        oGVariableRow.VALUE = sValue;
                        oGVariableRow.STATION = sStation;
                        oGVariableRow.DPUUSER = sUser;
                        oGVariableRow.LASTCHANGE = lastChange;
                        oDSGVariable.G_VARIABLE.AddG_VARIABLERow(oGVariableRow);
                    }

                    // UPDATE DATA
                    oGVariable.UpdateDataSet(oDSGVariable);
                }
                catch (DpuException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    throw new DpuException(ex, _sActor, _sFunction,
                                           ErrorCode.dbWriteData);
                }
            }
            catch (DpuException ex)
            {
                LogException(_sFunction, ex);
                throw new SoapException(ex.Message,
                                SoapException.ServerFaultCode,
                                ex.Actor, CreateSoapDetailNode(ex.Function, ex.Message, ex.ErrorCode),
                                ex.InnerException);
            }
            catch (Exception ex)
            {
                LogException(_sFunction, ex);
                throw new SoapException(ex.Message,
                                SoapException.ServerFaultCode,
                                _sActor, CreateSoapDetailNode(_sFunction, ex.Message, ErrorCode.resultCodeUnknownError),
                                ex.InnerException);
            }

            LogMsg(MessageFilter.Soap, _sFunction + " leave function");
        }


        /// <summary>
        /// sets the value of an g-variable (creates it if not yet existing)
        /// </summary>
        /// <param name="fSecure">
        /// false = Secure-Bit off
        /// </param>
        /// <param name="sStation">device ID (default "PYTH")</param>
        /// <param name="sUser">user ID (workplace ID, default "PYTH")</param>
        [WebMethod]
        public void SetGVariable(bool fSecure, string sStation, string sUser, string sName, string sValue)
        {
            Crypto.Method CryptoMethod = Crypto.Method.none;
            if (fSecure)
            {
                CryptoMethod = Crypto.Method.rc2;
            }

            SetGVariableInt(this.GetType().Name + ".SetGVariable()", CryptoMethod, sStation, sUser, sName, sValue);
        }


        /// <summary>
        /// sets the value of an g-variable (creates it if not yet existing)
        /// </summary>
        /// <param name="fSecure">
        /// false = Secure-Bit off
        /// </param>
        /// <param name="sStation">device ID (default "PYTH")</param>
        /// <param name="sUser">user ID (workplace ID, default "PYTH")</param>
        /// <param name="docMessage">message document object</param>
        [WebMethod]
        public void SetGVariable1(int nSecure, string sStation, string sUser, string sName, string sValue,
                                    ref XmlDocument docMessage)
        {
            Crypto.Method CryptoMethod = (RentaRo.Crypto.Cryptography.Method)nSecure;
            SetGVariableInt(this.GetType().Name + ".SetGVariable1()", CryptoMethod, sStation, sUser, sName, sValue);

            // Append Logmessage
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }


        public void GetGVariableInt(  string _sFunction, Crypto.Method CryptoMethod,
                                      string sStation, string sUser, string sName,
                                      ref string sValue)
        {
            try
            {
                CheckLicense(_sFunction);
                CheckSecureLevel(_sFunction, CryptoMethod);

                // decode it if necessary
                if (m_CryptoMethod != Crypto.Method.none)
                {
                    LogMsg(MessageFilter.Soap, _sFunction + " entry function (parameters encrypted)");
                    try
                    {
                        sStation = Crypto.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Crypto.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                        sName = Crypto.Decrypt(sName, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception ex)
                    {
                        throw new DpuException(_sActor, _sFunction, ex.Message, ErrorCode.wsCryptFailed);
                    }
                }
                else
                {
                    LogMsg(MessageFilter.Soap, _sFunction + " entry function", 
                            " sStation=\"", sStation,
                             "\" sUser=\"", sUser,
                             "\" sName=\"", sName, "\" sValue=\"", sValue, "\"");
                }

                try
                {
                    DS_G_Variable oDSGVariable = new DS_G_Variable();
                    DM_G_Variable oGVariable = new DM_G_Variable();

                    oGVariable.Fill_DS(sName, ref oDSGVariable, true);

                    if (oDSGVariable.G_VARIABLE.Rows.Count > 0)
                    {
                        DS_G_Variable.G_VARIABLERow oGVariableRow = (DS_G_Variable.G_VARIABLERow)oDSGVariable.G_VARIABLE.Rows[0];
                        sValue = oGVariableRow.VALUE;
                    }
                    else
                    {
                        throw new SBaseException(String.Format("variable \"{0}\" not available", sName));
                    }
                }
                catch (DpuException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    throw new DpuException(ex, _sActor, _sFunction,
                                           ErrorCode.dbWriteData);
                }

                if (m_CryptoMethod != Crypto.Method.none)
                {
                    try
                    {
                        sValue = Crypto.Encrypt(sValue, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception ex)
                    {
                        throw new DpuException(_sActor, _sFunction, ex.Message, ErrorCode.wsCryptFailed);
                    }
                }
            }
            catch (DpuException ex)
            {
                LogException(_sFunction, ex);
                throw new SoapException(ex.Message,
                                SoapException.ServerFaultCode,
                                ex.Actor, CreateSoapDetailNode(ex.Function, ex.Message, ex.ErrorCode),
                                ex.InnerException);
            }
            catch (Exception ex)
            {
                LogException(_sFunction, ex);
                throw new SoapException(ex.Message,
                                SoapException.ServerFaultCode,
                                _sActor, CreateSoapDetailNode(_sFunction, ex.Message, ErrorCode.resultCodeUnknownError),
                                ex.InnerException);
            }

            LogMsg(MessageFilter.Soap, _sFunction + " leave function");
        }


        /// <summary>
        /// get the value of the variable <i>sName</i>
        /// </summary>
        /// <param name="fSecure">
        /// if false, plain text will be sent. Value will be sent as text. E.g for PYTH functions.
        /// if true, values will be encryped before sending via a SOAP message.
        /// </param>
        /// <param name="sStation">device ID (default "PYTH")</param>
        /// <param name="sUser">user ID (workplace ID, default "PYTH")</param>
        /// <param name="sName">Name of variable to query</param>
        [WebMethod]
        public void GetGVariable(bool fSecure, string sStation, string sUser, string sName, ref string sValue)
        {
            Crypto.Method CryptoMethod = Crypto.Method.none;
            if (fSecure)
            {
                CryptoMethod = Crypto.Method.rc2;
            }

            GetGVariableInt(this.GetType().Name + ".GetGVariable()", CryptoMethod, sStation, sUser, sName, ref sValue);
        }



        /// <summary>
        /// get the value of the variable <i>sName</i>
        /// </summary>
        /// <param name="fSecure">
        /// if false, plain text will be sent. Value will be sent as text. E.g for PYTH functions.
        /// if true, values will be encryped before sending via a SOAP message.
        /// </param>
        /// <param name="sStation">device ID (default "PYTH")</param>
        /// <param name="sUser">user ID (workplace ID, default "PYTH")</param>
        /// <param name="sName">Name of variable to query</param>
        /// <param name="docMessage">message document object</param>
        [WebMethod]
        public void GetGVariable1(int nSecure, string sStation, string sUser, string sName, ref string sValue, ref XmlDocument docMessage)
        {
            Crypto.Method CryptoMethod = (RentaRo.Crypto.Cryptography.Method)nSecure;
            GetGVariableInt(this.GetType().Name + ".GetGVariable1()", CryptoMethod, sStation, sUser, sName, ref sValue);

            // Append Logmessage
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }


        public void DeleteGVariableInt(string _sFunction, RentaRo.Crypto.Cryptography.Method CryptoMethod,
                                        string sStation, string sUser, string[] Names)
        {
            try
            {
                CheckLicense(_sFunction);
                CheckSecureLevel(_sFunction, CryptoMethod);

                // decode it if necessary
                if (m_CryptoMethod != Crypto.Method.none)
                {
                    LogMsg(MessageFilter.Soap, _sFunction + " entry function (parameters encrypted)");
                    try
                    {
                        sStation = Crypto.Decrypt(sStation, m_sW2C, m_CryptoMethod);
                        sUser = Crypto.Decrypt(sUser, m_sW2C, m_CryptoMethod);
                        Names = Crypto.Decrypt(Names, m_sW2C, m_CryptoMethod);
                    }
                    catch (Exception ex)
                    {
                        throw new DpuException(_sActor, _sFunction, ex.Message, ErrorCode.wsCryptFailed);
                    }
                }
                else
                {
                    LogMsg(MessageFilter.Soap, _sFunction + " entry function", 
                           " sStation=\"", sStation,
                           "\" sUser=\"", sUser, "\"");
                }

                try
                {
                    DS_G_Variable oDSGVariable = new DS_G_Variable();
                    DM_G_Variable oGVariable = new DM_G_Variable();

                    // READ DATA
                    oGVariable.Fill_DS("", ref oDSGVariable, true);

                    if (oDSGVariable.G_VARIABLE.Rows.Count > 0)
                    {
                        //delete all listed variables
                        StringArray stringArray = new StringArray(Names);
                        foreach (DS_G_Variable.G_VARIABLERow oGVariableRow in oDSGVariable.G_VARIABLE.Rows)
                        {
                            if (stringArray.Contains(oGVariableRow.NAME))
                            {
                                oGVariableRow.Delete();
                            }
                        }

                        // UPDATE DATA
                        oGVariable.UpdateDataSet(oDSGVariable);
                    }
                }
                catch (DpuException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    throw new DpuException(ex, _sActor, _sFunction,
                                           ErrorCode.dbWriteData);
                }
            }
            catch (DpuException ex)
            {
                LogException(_sFunction, ex);
                throw new SoapException(ex.Message,
                                SoapException.ServerFaultCode,
                                ex.Actor, CreateSoapDetailNode(ex.Function, ex.Message, ex.ErrorCode),
                                ex.InnerException);
            }
            catch (Exception ex)
            {
                LogException(_sFunction, ex);
                throw new SoapException(ex.Message,
                                SoapException.ServerFaultCode,
                                _sActor, CreateSoapDetailNode(_sFunction, ex.Message, ErrorCode.resultCodeUnknownError),
                                ex.InnerException);
            }

            LogMsg(MessageFilter.Soap, _sFunction + " leave function");
        }

        /// <summary>
        /// delete an existing a G-Variable
        /// </summary>
        /// <param name="fSecure">
        /// if false, plain text will be sent. Value will be sent as text. E.g for PYTH functions.
        /// if true, values will be encryped before sending via a SOAP message.
        /// </param>
        /// <param name="sStation">device ID (default "PYTH")</param>
        /// <param name="sUser">user ID (workplace ID, default "PYTH")</param>
        [WebMethod]
        public void DeleteGVariable(bool fSecure, string sStation, string sUser, string[] Names)
        {
            Crypto.Method CryptoMethod = Crypto.Method.none;
            if (fSecure)
            {
                CryptoMethod = Crypto.Method.rc2;
            }

            DeleteGVariableInt(this.GetType().Name + ".DeleteGVariable()", CryptoMethod, sStation, sUser, Names);
        }


        /// <summary>
        /// delete an existing a G-Variable
        /// </summary>
        /// <param name="fSecure">
        /// if false, plain text will be sent. Value will be sent as text. E.g for PYTH functions.
        /// if true, values will be encryped before sending via a SOAP message.
        /// </param>
        /// <param name="sStation">device ID (default "PYTH")</param>
        /// <param name="sUser">user ID (workplace ID, default "PYTH")</param>
        /// <param name="docMessage">message document object</param>
        [WebMethod]
        public void DeleteGVariable1(int nSecure, string sStation, string sUser, string[] Names, ref XmlDocument docMessage)
        {
            Crypto.Method CryptoMethod = (RentaRo.Crypto.Cryptography.Method)nSecure;
            DeleteGVariableInt(this.GetType().Name + ".DeleteGVariable1()", CryptoMethod, sStation, sUser, Names);

            // Append Logmessage
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }


        /// <summary>
        /// Resets the variable. Resets value to "" but does not remove it!
        /// </summary>
        /// <param name="fSecure">
        /// if false, plain text will be sent. Value will be sent as text. E.g for PYTH functions.
        /// if true, values will be encryped before sending via a SOAP message.
        /// </param>
        /// <param name="sStation">device ID (default "PYTH")</param>
        /// <param name="sUser">user ID (workplace ID, default "PYTH")</param>
        [WebMethod]
        public void ResetGVariable(bool fSecure, string sStation, string sUser, string[] Names)
        {
            Crypto.Method CryptoMethod = Crypto.Method.none;
            if (fSecure)
            {
                CryptoMethod = Crypto.Method.rc2;
            }

            ResetGVariableInt(this.GetType().Name + ".ResetGVariable()", CryptoMethod, sStation, sUser, Names);
        }




        /// <summary>
        /// Resets the variable. Resets value to "" but does not remove it!
        /// </summary>
        /// <param name="fSecure">
        /// if false, plain text will be sent. Value will be sent as text. E.g for PYTH functions.
        /// if true, values will be encryped before sending via a SOAP message.
        /// </param>
        /// <param name="sStation">device ID (default "PYTH")</param>
        /// <param name="sUser">user ID (workplace ID, default "PYTH")</param>
        /// <param name="docMessage">message document object</param>
        [WebMethod]
        public void ResetGVariable1(int nSecure, string sStation, string sUser, string[] Names, ref XmlDocument docMessage)
        {
            Crypto.Method CryptoMethod = (RentaRo.Crypto.Cryptography.Method)nSecure;
            ResetGVariableInt(this.GetType().Name + ".ResetGVariable1()", CryptoMethod, sStation, sUser, Names);

            // Append Logmessage
            docMessage = m_MessageContainer.GetMessageXml(true, docMessage);
        }
    }
}
