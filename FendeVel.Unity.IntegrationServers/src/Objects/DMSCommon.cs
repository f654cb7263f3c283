/*
 * Translates between the container-type strings and entity type names used for DMS entities, the
 * DISJobType and other DIS client enums, and the Unity-side value objects, and builds DMSEntity
 * and DMSConnectionEntity instances from a service id, path and container type. Container-type
 * strings resolve to DISJobType through one static dictionary, and TryToJobType combines that
 * result with the file extension to pick the entity type name that the Is*FileTypeEntity
 * predicates later test. The Is*Container* predicates instead compare an entity's ContainerType
 * with DmsConstants values. Unmatched inputs are logged at Debug and turned into a fallback value
 * or a false result; only toWsdlContainerType throws for them by design. Path, time-span and
 * collection helpers complete the class, whose only shared state is static data set during type
 * initialisation.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.Reflection;
using System.Security.AccessControl;

using Microsoft.Practices.Composite;
using Microsoft.Practices.Unity;

using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.DotNetDisCommClient;
using FendeVel.Unity.IntegrationServers.Properties;

using FendeVel.Framework;
using FendeVel.Framework.Logging;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    public class DMSCommon
    {
        /// <summary>
        /// Picks an entity type name in two steps. The container type must first map to a
        /// DISJobType. Then the path's extension, compared case-insensitively, chooses the family,
        /// and for process, data and architect files the service type refines it. For example, a
        /// process-job file under the container type mapped to RealTimeDataSvcType becomes
        /// DMSProcessDataService, while the same file under the batch container stays
        /// DMSProcessJob. strJobPath must not be null, since the extension Path.GetExtension
        /// returns for it is dereferenced.
        /// </summary>
        public static bool TryToJobType(string strJobPath, string strContainerType, out string strJobTypeStr)
        {
            // Fallback name kept when the container type is not in the mapping or no extension
            // branch matches; the returned flag stays true in those cases too, so callers see the
            // miss only as DMSOther.
            strJobTypeStr = "DMSOther";
            bool bSuccess = true;

            DISJobType DisType = (DISJobType)(-1);
            // This lookup uses the dictionary's default comparer, so it is case-sensitive, unlike
            // the extension checks below; a null container type throws ArgumentNullException from
            // the dictionary.
            if (TryToDISJobType(strContainerType, ref DisType))
            {
                string strExt = Path.GetExtension(strJobPath);
                if (strExt.Equals(DmsConstants.ProcessJobFileExtension, StringComparison.CurrentCultureIgnoreCase))
                {
                    strJobTypeStr = "DMSProcessJob";

                    if (DISJobType.RealTimeProcessSvcType == DisType)
                    {
                        strJobTypeStr = "DMSProcessProcessService";
                    }
                    else if (DISJobType.RealTimeDataSvcType == DisType)
                    {
                        strJobTypeStr = "DMSProcessDataService";
                    }
                }
                else if (strExt.Equals(DmsConstants.DataJobFileExtension, StringComparison.CurrentCultureIgnoreCase))
                {
                    strJobTypeStr = "DMSDataJob";

                    if (DISJobType.RealTimeDataSvcType == DisType)
                    {
                        strJobTypeStr = "DMSDataDataService";
                    }
                    else if (DISJobType.RealTimeProcessSvcType == DisType)
                    {
                        strJobTypeStr = "DMSDataProcessService";
                    }
                }
                else if (strExt.Equals(DmsConstants.ArchitectJobFileExtension, StringComparison.CurrentCultureIgnoreCase))
                {
                    strJobTypeStr = "DMSArchitectJob";

                    if (DISJobType.RealTimeDataSvcType == DisType)
                    {
                        strJobTypeStr = "DMSArchitectDataService";
                    }
                    else if (DISJobType.RealTimeProcessSvcType == DisType)
                    {
                        strJobTypeStr = "DMSArchitectProcessService";
                    }
                }
                // Profiling has both the container type and the filter
                else if (strExt.Equals(DmsConstants.ProfileJobFileExtension, StringComparison.CurrentCultureIgnoreCase)
                        || DISJobType.ProfileJobType == DisType)
                {
                    // Reached only after the process, data and architect extensions failed to
                    // match, so a profile container holding one of those files keeps the earlier
                    // name, not DMSProfileJob.
                    strJobTypeStr = "DMSProfileJob";
                }
                else if (strExt.Equals(DmsConstants.DSNFileExtension, StringComparison.CurrentCultureIgnoreCase))
                {
                    // The DSN branches depend only on the extension; any container type found in
                    // the mapping can reach them.
                    strJobTypeStr = "DMSDSNConnection";
                }
                else if (strExt.Equals(DmsConstants.DSNSavedConnectionExtension, StringComparison.CurrentCultureIgnoreCase))
                {
                    strJobTypeStr = "DMSDSNSavedConnection";
                }
                else if (strExt.Equals(DmsConstants.DSNSavedOdbcConnectionExtension, StringComparison.CurrentCultureIgnoreCase))
                {
                    strJobTypeStr = "DMSDSNOdbcSavedConnection";
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Tests only the entity's Type name, not its ContainerType, so it accepts any entity whose
        /// Type appears in one of the four predicates below.
        /// </summary>
        public static bool IsFileEntity(IDMSEntity entity)
        {
            return IsWsdlFileTypeEntity(entity) || IsDSNFileTypeEntity(entity) || IsServiceFileTypeEntity(entity) || IsJobFileTypeEntity(entity);
        }
        /// <summary>
        /// Type comparisons here and in the predicates below use the current culture ignoring case
        /// and read entity.Type, so neither the entity nor its Type may be null.
        /// </summary>
        public static bool IsDSNFileTypeEntity(IDMSEntity entity)
        {
            return entity.Type.Equals("DMSDSNConnection", StringComparison.CurrentCultureIgnoreCase) || entity.Type.Equals("DMSDSNSavedConnection", StringComparison.CurrentCultureIgnoreCase);
        }
        public static bool IsWsdlFileTypeEntity(IDMSEntity entity)
        {
            return entity.Type.Equals("DMSDataSvcWsdl", StringComparison.CurrentCultureIgnoreCase) || entity.Type.Equals("DMSProcSvcWsdl", StringComparison.CurrentCultureIgnoreCase);
        }
        public static bool IsServiceFileTypeEntity(IDMSEntity entity)
        {
            // Covers the six names TryToJobType produces when a process, data or architect file
            // sits under one of the two realtime service container types.
            return entity.Type.Equals("DMSProcessDataService", StringComparison.CurrentCultureIgnoreCase) || entity.Type.Equals("DMSDataDataService", StringComparison.CurrentCultureIgnoreCase) || entity.Type.Equals("DMSArchitectDataService", StringComparison.CurrentCultureIgnoreCase) || entity.Type.Equals("DMSDataProcessService", StringComparison.CurrentCultureIgnoreCase) || entity.Type.Equals("DMSProcessProcessService", StringComparison.CurrentCultureIgnoreCase) || entity.Type.Equals("DMSArchitectProcessService", StringComparison.CurrentCultureIgnoreCase);
        }
        public static bool IsJobFileTypeEntity(IDMSEntity entity)
        {
            return entity.Type.Equals("DMSArchitectJob", StringComparison.CurrentCultureIgnoreCase) || entity.Type.Equals("DMSDataJob", StringComparison.CurrentCultureIgnoreCase) || entity.Type.Equals("DMSProcessJob", StringComparison.CurrentCultureIgnoreCase) || entity.Type.Equals("DMSProfileJob", StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Both halves must hold: an entity of Type DMSProcessJob under the batch container passes,
        /// but the same Type under a realtime data container fails the container test, and
        /// TryToJobType would have named such a file DMSProcessDataService anyway.
        /// </summary>
        public static bool IsJobFileEntity(IDMSEntity entity)
        {
            return IsJobContainerEntity(entity) && IsJobFileTypeEntity(entity);
        }
        public static bool IsServiceFileEntity(IDMSEntity entity)
        {
            return IsServiceContainerEntity(entity) && IsServiceFileTypeEntity(entity);
        }
        public static bool IsServerEntity(IDMSEntity entity)
        {
            return entity.Type.Equals("DMSServer", StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Required folders count here but not in IsJobServiceFolderEntity.
        /// </summary>
        public static bool IsAnyFolderEntity(IDMSEntity entity)
        {
            return IsJobFolderEntity(entity) || IsServiceFolderEntity(entity) || IsRequiredFolderEntity(entity);
        }
        public static bool IsJobServiceFolderEntity(IDMSEntity entity)
        {
            return IsJobFolderEntity(entity) || IsServiceFolderEntity(entity);
        }
        public static bool IsJobFolderEntity(IDMSEntity entity)
        {
            // Only the plain folder name, which CreateFolderEntity assigns to every container type
            // that does not map to a service type.
            return entity.Type.Equals("DMSFolder", StringComparison.CurrentCultureIgnoreCase);
        }
        public static bool IsServiceFolderEntity(IDMSEntity entity)
        {
            return entity.Type.Equals("DMSDataServiceFolder", StringComparison.CurrentCultureIgnoreCase) || entity.Type.Equals("DMSProcessServiceFolder", StringComparison.CurrentCultureIgnoreCase);
        }
        public static bool IsRequiredFolderEntity(IDMSEntity entity)
        {
            return entity.Type.Equals("DMSRequiredFolder", StringComparison.CurrentCultureIgnoreCase) || entity.Type.Equals("DMSRequiredDataServiceFolder", StringComparison.CurrentCultureIgnoreCase) || entity.Type.Equals("DMSRequiredProcessServiceFolder", StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Historical containers are exactly the job containers, batch and profile.
        /// </summary>
        public static bool IsHistoricalContainerEntity(IDMSEntity entity)
        {
            return IsJobContainerEntity(entity);
        }

        public static bool IsRunnableContainerEntity(IDMSEntity entity)
        {
            return IsRunnableContainerType(entity.ContainerType);
        }
        /// <summary>
        /// Runnable means batch, profile, realtime data or realtime process.
        /// </summary>
        public static bool IsRunnableContainerType(string strContainerType)
        {
            return IsJobContainerType(strContainerType) || IsServiceContainerType(strContainerType);
        }


        public static bool IsJobContainerEntity(IDMSEntity entity)
        {
            return IsJobContainerType(entity.ContainerType);
        }
        /// <summary>
        /// strContainerType must be non-null because Equals is called on it; note that
        /// TryToDISJobType looks up the same strings case-sensitively.
        /// </summary>
        public static bool IsJobContainerType(string strContainerType)
        {
            return strContainerType.Equals(DmsConstants.BatchContainerType, StringComparison.CurrentCultureIgnoreCase) || strContainerType.Equals(DmsConstants.ProfileContainerType, StringComparison.CurrentCultureIgnoreCase);
        }
        public static bool IsServiceContainerEntity(IDMSEntity entity)
        {
            return IsServiceContainerType(entity.ContainerType);
        }
        public static bool IsServiceContainerType(string strContainerType)
        {
            return strContainerType.Equals(DmsConstants.RealTimeDataContainerType, StringComparison.CurrentCultureIgnoreCase) || strContainerType.Equals(DmsConstants.RealTimeProcessContainerType, StringComparison.CurrentCultureIgnoreCase);
        }
        /// <summary>
        /// Accepts exactly the two types that tryToWsdlType can convert.
        /// </summary>
        public static bool isWsdlable(DISJobType type)
        {
            // Only Data and Process services generate WSDLs
            return type == DISJobType.RealTimeDataSvcType || type == DISJobType.RealTimeProcessSvcType;
        }
        public static bool tryToWsdlType(DISJobType type, out DISJobType wsdlType)
        {
            // -1 marks "no WSDL type"; the result is true only when one of the cases below
            // replaced it.
            wsdlType = (DISJobType)(-1);
            switch (type)
            {
                case DISJobType.RealTimeDataSvcType:
                    wsdlType = DISJobType.RealTimeDataSvcWsdlType;
                    break;
                case DISJobType.RealTimeProcessSvcType:
                    wsdlType = DISJobType.RealTimeProcessSvcWsdlType;
                    break;
            }

            return wsdlType != (DISJobType)(-1);
        }
        /// <summary>
        /// The constant is the receiver of Equals, so a null container type simply gives false and
        /// a null out value instead of throwing.
        /// </summary>
        public static bool tryToWsdlContainerType(string strContainerType, out string wsdlContainerType)
        {
            wsdlContainerType = null;
            if (DmsConstants.RealTimeDataContainerType.Equals(strContainerType, StringComparison.CurrentCultureIgnoreCase))
            {
                wsdlContainerType = DmsConstants.DataSvcWsdlContainerType;
            }
            else if (DmsConstants.RealTimeProcessContainerType.Equals(strContainerType, StringComparison.CurrentCultureIgnoreCase))
            {
                wsdlContainerType = DmsConstants.ProcSvcWsdlContainerType;
            }

            return wsdlContainerType != null;
        }
        /// <summary>
        /// Throwing variant: any container type other than the two realtime service types raises
        /// InvalidOperationException.
        /// </summary>
        public static string toWsdlContainerType(string strJobContainerType)
        {
            return toWsdlContainerType(strJobContainerType, true);
        }
        /// <summary>
        /// The message is logged at Debug before any throw; with bThrowOnConvertFailure false the
        /// caller gets null back and must check it.
        /// </summary>
        public static string toWsdlContainerType(string strJobContainerType, bool bThrowOnConvertFailure)
        {
            string strContainerType = null;
            if (!tryToWsdlContainerType(strJobContainerType, out strContainerType))
            {
                string strMsg = string.Format("Invalid container type={0}", strJobContainerType);
                s_Log.Debug(strMsg);
                if (bThrowOnConvertFailure)
                {
                    throw new InvalidOperationException(strMsg);
                }
            }
            return strContainerType;
        }
        /// <summary>
        /// Reverse of the string-to-DISJobType dictionary plus ROM, which maps to
        /// RepositoryConfigContainerType even though TryToDISJobType has no entry for that string;
        /// unlisted types yield DMSOther and a Debug log.
        /// </summary>
        public static string ToContainerType(DISJobType type)
        {
            string strContainerType = "DMSOther";
            switch(type)
            {
                case DISJobType.RealTimeBatchType:
                    strContainerType = DmsConstants.BatchContainerType;
                    break;
                case DISJobType.ProfileJobType:
                    strContainerType = DmsConstants.ProfileContainerType;
                    break;
                case DISJobType.RealTimeDataSvcType:
                    strContainerType = DmsConstants.RealTimeDataContainerType;
                    break;
                case DISJobType.RealTimeProcessSvcType:
                    strContainerType = DmsConstants.RealTimeProcessContainerType;
                    break;
                case DISJobType.DSNType:
                    strContainerType = DmsConstants.DsnContainerType;
                    break;
                case DISJobType.DSNSavedConnType:
                    strContainerType = DmsConstants.DsnSavedConnectionContainerType;
                    break;
                case DISJobType.ROM:
                    strContainerType = DmsConstants.RepositoryConfigContainerType;
                    break;
                case DISJobType.RealTimeDataSvcWsdlType:
                    strContainerType = DmsConstants.DataSvcWsdlContainerType;
                    break;
                case DISJobType.RealTimeProcessSvcWsdlType:
                    strContainerType = DmsConstants.ProcSvcWsdlContainerType;
                    break;
                default:
                    string strMsg = string.Format("Unexpected DISJobType = {0}", type);
                    s_Log.Debug(strMsg);
                    break;
            }

            return strContainerType;
        }
        public static bool TryToDISJobType(string type, ref DISJobType disType)
        {
            // TryGetValue writes default(DISJobType) into disType on a miss, so whatever the
            // caller passed in the ref argument is overwritten either way; type must not be null.
            bool bSuccess = s_StringToDisJobTypeMappings.TryGetValue(type, out disType);
            if (!bSuccess)
            {
                string strMsg = string.Format("Unexpected type = {0}", type);
                s_Log.Debug(strMsg);
            }

            return bSuccess;
        }

        /// <summary>
        /// Incoming codes sit one below the DmsJobExecutionState values, so code n maps to the
        /// member whose value is n + 1. The exception is a code equal to Queued's own value, which
        /// is taken as Queued rather than as the member one above it. Codes with no member at n + 1
        /// fall back to Waiting with a Debug log.
        /// </summary>
        public static DmsJobExecutionState ToDmsJobExecution(int iCode)
        {
            DmsJobExecutionState jobExecutionState = DmsJobExecutionState.Waiting;
            if (DMSJOBEXECUTIONSTATE_QUEUED_INT == iCode)
            {
                jobExecutionState = DmsJobExecutionState.Queued;
            }
            else
            {
                // For example, iCode 0 becomes 1, and the result is whichever member is defined as
                // 1, if any.
                int jobExecutionStateCode = iCode + 1;
                if (Enum.IsDefined(typeof(DmsJobExecutionState), jobExecutionStateCode))
                {
                    jobExecutionState = (DmsJobExecutionState)jobExecutionStateCode;
                }
                else
                {
                    string strMsg = string.Format("Unexpected iCode = {0}", iCode);
                    s_Log.Debug(strMsg);
                }
            }

            return jobExecutionState;
        }
        /// <summary>
        /// Only queued and running jobs can be stopped; isDeletable is the exact complement, so
        /// every other state, Waiting included, counts as deletable.
        /// </summary>
        public static bool isStoppable(DmsJobExecutionState jobExecutionState)
        {
            return jobExecutionState == DmsJobExecutionState.Queued || jobExecutionState == DmsJobExecutionState.Running;
        }
        public static bool isDeletable(DmsJobExecutionState jobExecutionState)
        {
            return !isStoppable(jobExecutionState);
        }
        /// <summary>
        /// With the flag set, pairs whose RunValue is null are dropped before conversion; LINQ's
        /// Where throws on a null source, so a null list returns null only when the flag is false.
        /// </summary>
        public static IList<DISArchVarValue> ConvertTo(IEnumerable<IDmsVariableNameValuePair> list, bool bExcludeWhereValueIsNull)
        {
            return ConvertTo(bExcludeWhereValueIsNull ? list.Where(v => v.RunValue != null) : list);
        }
        public static IList<DISArchVarValue> ConvertTo(IEnumerable<IDmsVariableNameValuePair> list)
        {
            IList<DISArchVarValue> disList = null;

            // A null input gives a null result, not an empty list; ReturnEmptyOnNull can wrap it
            // for callers that enumerate.
            if (list != null)
            {
                // Count() walks the sequence once to size the list and foreach walks it again, so
                // a deferred filter passed from the overload above is evaluated twice.
                disList = new List<DISArchVarValue>(list.Count());
                foreach (IDmsVariableNameValuePair pair in list)
                {
                    DISArchVarValue pair2 = new DISArchVarValue();

                    pair2.Name = pair.Name;
                    // RunValue is cast with as, so a non-string value becomes a null Value rather
                    // than being formatted.
                    pair2.Value = pair.RunValue as string;

                    disList.Add(pair2);
                }
            }

            return disList;
        }
        /// <summary>
        /// Reverse direction: each item becomes a DmsVariableNameStringValuePair whose RunValue is
        /// the DIS string value; null in gives null out.
        /// </summary>
        public static IList<IDmsVariableNameValuePair> ConvertTo(IEnumerable<DISArchVarValue> list)
        {
            IList<IDmsVariableNameValuePair> unityList = null;

            if (list != null)
            {
                unityList = new List<IDmsVariableNameValuePair>(list.Count());
                foreach (DISArchVarValue pair in list)
                {
                    DmsVariableNameStringValuePair pair2 = new DmsVariableNameStringValuePair();

                    pair2.Name = pair.Name;
                    pair2.RunValue = pair.Value;

                    unityList.Add(pair2);
                }
            }

            return unityList;
        }
        /// <summary>
        /// Any mode other than Dump or Erase is logged at Debug and falls back to RTA_DUMP, the
        /// value the variable starts with.
        /// </summary>
        public static DISRtaUnloadType ConvertTo(DMSRtaUnloadType mode)
        {
            DISRtaUnloadType disMode = DISRtaUnloadType.RTA_DUMP;
            switch (mode)
            {
            case DMSRtaUnloadType.Dump:
                disMode = DISRtaUnloadType.RTA_DUMP;
                break;
            case DMSRtaUnloadType.Erase:
                disMode = DISRtaUnloadType.RTA_ERASE;
                break;
            default:
                {
                    string strMsg = string.Format("Unexpected DMSRtaUnloadType={0}", mode);
                    s_Log.Debug(strMsg);
                }
                break;
            }

            return disMode;
        }
        /// <summary>
        /// Unmapped DIS data types become UNKNOWN after a Debug log instead of throwing;
        /// ConvertTo(DISRtFieldInfoRsp) relies on this when building field definitions.
        /// </summary>
        public static DmsFieldDefType ConvertTo(DISRtaDataType type)
        {
            switch (type)
            {
                case DISRtaDataType.RTA_CHAR:
                    return DmsFieldDefType.CHAR;
                case DISRtaDataType.RTA_INT:
                    return DmsFieldDefType.INT;
                case DISRtaDataType.RTA_DOUBLE:
                    return DmsFieldDefType.DOUBLE;
                case DISRtaDataType.RTA_DATETIME:
                    return DmsFieldDefType.DATETIME;
                case DISRtaDataType.RTA_BYTEARRAY:
                    return DmsFieldDefType.BYTEARRAY;
                default:
                    s_Log.Debug(string.Format("Unexpected DISRtaDataType={0}", type));
                    return DmsFieldDefType.UNKNOWN;
            }
        }
        public static IDmsVariableNameValuePair ConvertTo(DISRtOutMacroRsp rsp)
        {
            return new DmsVariableNameStringValuePair() { Name = rsp.Key, RunValue = rsp.Value };
        }
        public static IDmsFieldDefinition ConvertTo(DISRtFieldInfoRsp fieldDef)
        {
            return new DmsFieldDefinition(fieldDef.Name, ConvertTo(fieldDef.Type), fieldDef.Size);
        }
        /// <summary>
        /// The service is named by info.File, and ServiceId is copied as it is.
        /// </summary>
        public static DISRtSvcUnload ConvertTo(IDMSDataServiceInfo info, DISRtaUnloadType unloadType)
        {
            return new DISRtSvcUnload() { ServiceId = info.ServiceId, ServiceName = info.File, Mode = unloadType };
        }
        /// <summary>
        /// Applies the single-item overload with the same unload mode to each entry; a null
        /// collection gives null and an empty one gives an empty list.
        /// </summary>
        public static IList<DISRtSvcUnload> ConvertTo(IEnumerable<IDMSDataServiceInfo> coll, DISRtaUnloadType unloadType)
        {
            IList<DISRtSvcUnload> list = null;
            if (coll != null)
            {
                list = new List<DISRtSvcUnload>(coll.Count());
                foreach (IDMSDataServiceInfo info in coll)
                {
                    DISRtSvcUnload unload = ConvertTo(info, unloadType);
                    list.Add(unload);
                }
            }

            return list;
        }


        /// <summary>
        /// Built once for the static field below with the default, case-sensitive string comparer.
        /// If two of these DmsConstants values were equal strings, the duplicate Add would throw
        /// and the type would fail to initialise. RepositoryConfigContainerType and the ROM type
        /// are not included.
        /// </summary>
        private static IDictionary<string, DISJobType> CreateStringToDisJobTypeMappings()
        {
            return new Dictionary<string, DISJobType>
            {
                {DmsConstants.BatchContainerType, DISJobType.RealTimeBatchType},
                {DmsConstants.ProfileContainerType, DISJobType.ProfileJobType},
                {DmsConstants.RealTimeDataContainerType, DISJobType.RealTimeDataSvcType},
                {DmsConstants.RealTimeProcessContainerType, DISJobType.RealTimeProcessSvcType},
                {DmsConstants.DsnContainerType, DISJobType.DSNType},
                {DmsConstants.DsnSavedConnectionContainerType, DISJobType.DSNSavedConnType},
                {DmsConstants.ProcSvcWsdlContainerType, DISJobType.RealTimeProcessSvcWsdlType},
                {DmsConstants.DataSvcWsdlContainerType, DISJobType.RealTimeDataSvcWsdlType}
            };
        }

        /// <summary>
        /// Returns the last path segment, for example Daily for Jobs/Daily; DirectoryInfo throws on
        /// an empty or malformed path.
        /// </summary>
        public static string FullDmsNameToFolderDisplayName(string strFullName)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(strFullName);
            return dirInfo.Name;
        }
        /// <summary>
        /// Last segment minus its final extension: Jobs/Load.abc gives Load, and a.b.c gives a.b.
        /// </summary>
        public static string FullDmsNameToFileDisplayName(string strFullName)
        {
            return Path.GetFileNameWithoutExtension(strFullName);
        }
        /// <summary>
        /// On Windows this turns each forward slash into a backslash; where both separator
        /// properties are the same character the string comes back unchanged.
        /// </summary>
        public static string ConvertForwardSlashToBackSlash(string strFullName)
        {
            return strFullName.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Negative inputs give null; otherwise the result is UTC, e.g. 86400 is one day after the
        /// epoch. The int parameter limits the range to int.MaxValue seconds.
        /// </summary>
        public static DateTime? SecsSince1970ToDateTime(int iSecsSince1970)
        {
            DateTime? dtCalcResult = null;
            if (iSecsSince1970 >= 0)
            {
                dtCalcResult = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(iSecsSince1970);
            }

            return dtCalcResult;
        }

        /// <summary>
        /// Minutes are total minutes truncated, so hours fold into them: 1 h 2 min 3.004 s gives
        /// 62, 3 and 4 as the three format arguments.
        /// </summary>
        public static string ToRunTimeFormat(TimeSpan ts)
        {
            return string.Format(Properties.Resources.RunTimeFormatString, (int)ts.TotalMinutes, ts.Seconds, ts.Milliseconds);
        }

        /// <summary>
        /// Hours are total hours truncated, so days fold into them: 1 day 2 h 5 min gives 26, 5, 0
        /// and 0.
        /// </summary>
        public static string ToLastRunElapsedTimeFormat(TimeSpan ts)
        {
            return string.Format(Properties.Resources.LastRunElapsedTimeFormatString, (int)ts.TotalHours, ts.Minutes, ts.Seconds, ts.Milliseconds);
        }

        /// <summary>
        /// Returns an empty string, with a Debug log, when either time is missing or EndTime is
        /// earlier than StartTime; equal times format a zero span. Exceptions thrown by
        /// TimeSpanFormatter are caught and logged, and they also give an empty string.
        /// </summary>
        public static string CreateDiffString(DateTime? StartTime, DateTime? EndTime, Func<TimeSpan, string> TimeSpanFormatter)
        {
            string strDuration = string.Empty;
            if (StartTime != null && EndTime != null && EndTime.Value >= StartTime.Value)
            {
                try {
                    // DateTime subtraction ignores Kind, so both values need to be on the same
                    // time basis for the span to mean anything.
                    TimeSpan ts = EndTime.Value.Subtract(StartTime.Value);

                    strDuration = TimeSpanFormatter(ts);
                }
                catch (Exception ex) {
                    string strErr = string.Format("CreateDiffString failure = {0}|StartTime={1}|EndTime={2}", ex.Message, StartTime, EndTime);
                    s_Log.Debug(strErr);
                }
            }
            else
            {
                string strErr = string.Format("Invalid parameters for CreateDiffString. StartTime={0}|EndTime={1}", StartTime, EndTime);
                s_Log.Debug(strErr);
            }

            return strDuration;
        }

        /// <summary>
        /// The folder's Type follows the container's service kind: RealTimeData gives
        /// DMSDataServiceFolder, RealTimeProcess gives DMSProcessServiceFolder, and all others,
        /// unmapped strings included, give DMSFolder. strContainerType is stored unchanged even
        /// when it is unmapped.
        /// </summary>
        public static DMSEntity CreateFolderEntity(IUnityContainer container, string strSvcId, string path, string strContainerType)
        {
            DMSEntity entity = new DMSEntity(container);

            entity.Path = path;

            entity.Name = DMSCommon.FullDmsNameToFolderDisplayName(path);
            DISJobType DisType = (DISJobType)(-1);
            TryToDISJobType(strContainerType, ref DisType);
            if (DISJobType.RealTimeDataSvcType == DisType)
            {
                entity.Type = "DMSDataServiceFolder";
            }
            else if (DISJobType.RealTimeProcessSvcType == DisType)
            {
                entity.Type = "DMSProcessServiceFolder";
            }
            else
            {
                entity.Type = "DMSFolder";
            }
            entity.ContainerType = strContainerType;

            entity.SvcID = strSvcId;

            return entity;
        }

        public static DMSEntity CreateFileEntity(IUnityContainer container, string strSvcId, string path, string strContainerType)
        {
            return CreateFileEntity(container, strSvcId, path, strContainerType, false);
        }

        /// <summary>
        /// Returns null only when TryToJobType reports failure; an unrecognised path still yields
        /// an entity of Type DMSOther. Name is the file name without its extension.
        /// </summary>
        public static DMSEntity CreateFileEntity(IUnityContainer container, string strSvcId, string path, string strContainerType, bool bIsWSDLCreated)
        {
            DMSEntity fileEntity = null;

            string strJobType;

            if (!TryToJobType(path, strContainerType, out strJobType))
            {
                return fileEntity;
            }

            fileEntity = new DMSEntity(container);

            fileEntity.Path = path;
            fileEntity.Name = DMSCommon.FullDmsNameToFileDisplayName(path);
            fileEntity.ContainerType = strContainerType;
            fileEntity.Type = strJobType;
            fileEntity.SvcID = strSvcId;
            fileEntity.IsWSDLCreated = bIsWSDLCreated;

            return fileEntity;
        }

        /// <summary>
        /// Same construction as CreateFileEntity, but it builds a DMSConnectionEntity and records
        /// strSavedConnectionName; passing null leaves HasSavedConnection false.
        /// </summary>
        public static IDMSConnectionEntity CreateConnectionFileEntity(IUnityContainer container, string strSvcId, string path, string strContainerType, string strSavedConnectionName)
        {
            DMSConnectionEntity fileEntity = null;

            string strJobType;

            if (!TryToJobType(path, strContainerType, out strJobType))
            {
                return fileEntity;
            }

            fileEntity = new DMSConnectionEntity(container);

            fileEntity.Path = path;
            fileEntity.Name = DMSCommon.FullDmsNameToFileDisplayName(path);
            fileEntity.ContainerType = strContainerType;
            fileEntity.Type = strJobType;
            fileEntity.SvcID = strSvcId;
            fileEntity.SaveConnectionName = strSavedConnectionName;

            return fileEntity;
        }

        // can return false if strPath is empty, null or only contains one character (if path is direct child of NULL root)
        public static bool GetParentDir(string strPath, out string strParentDir)
        {
            bool bSuccess = false;
            strParentDir = string.Empty;

            if (!string.IsNullOrEmpty(strPath))
            {
                int lastSlashIndex = strPath.LastIndexOfAny(PathDividerList);
                // Index 0 is rejected, so a path whose only separator is its first character has
                // no parent: /a gives false, a/b/c gives a/b, and a/ gives a. Either slash counts
                // as a separator.
                if (lastSlashIndex > 0)
                {
                    strParentDir = strPath.Substring(0, lastSlashIndex);
                    bSuccess = true;
                }
            }

            return bSuccess;
        }

        // removes item if found. empty (value == default(TValue) ) if not found.
        public static bool TryPop<TKey, TValue>(IDictionary<TKey, TValue> dict, TKey key, out TValue value)
        {
            // dict must be writable, because a hit leads to Remove; on a miss TryGetValue leaves
            // default(TValue) in value and nothing is removed.
            bool bFound = dict.TryGetValue(key, out value);

            if (bFound)
            {
                dict.Remove(key);
            }

            return bFound;
        }

        public static IEnumerable<TItem> ReturnEmptyOnNull<TItem>(IEnumerable<TItem> list)
        {
            if (list != null)
            {
                return list;
            }

            return DMSCommon.EmptyList<TItem>();
        }

        /// <summary>
        /// A new List on every call, never a shared instance, so a caller that casts and mutates it
        /// affects no one else.
        /// </summary>
        public static IList<TItem> EmptyList<TItem>()
        {
            return new List<TItem>();
        }

        /// <summary>
        /// Hands out the shared static array itself; writing into it would change what GetParentDir
        /// treats as a separator for every caller.
        /// </summary>
        public static char[] PathDividerList
        {
            get { return s_PathDividerList; }
        }


        /// <summary>
        /// Queued's numeric value, read by ToDmsJobExecution to catch the one code that is not
        /// shifted by one.
        /// </summary>
        private static int DMSJOBEXECUTIONSTATE_QUEUED_INT = Convert.ToInt32(DmsJobExecutionState.Queued);
        /// <summary>
        /// Static initialisers run in declaration order, so this dictionary is built before s_Log
        /// is assigned; CreateStringToDisJobTypeMappings must not log.
        /// </summary>
        private readonly static IDictionary<string, DISJobType> s_StringToDisJobTypeMappings = CreateStringToDisJobTypeMappings();
        /// <summary>
        /// Logger named after this class's namespace and shared by every method here.
        /// </summary>
        private readonly static ILog s_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
        private static readonly char[] s_PathDividerList = {'/', '\\'};

    }
}
