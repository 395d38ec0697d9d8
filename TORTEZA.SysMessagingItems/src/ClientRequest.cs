/*
 * Defines fixed string tokens, each starting with a colon, as public constants.
 */
namespace TORTEZA.SysMessagingItems
{
    public class ClientRequest
    {

        /// <summary>
        /// Const values are copied into referencing assemblies at compile time, so changing any
        /// value requires rebuilding its callers.
        /// </summary>
        public const string INDEX = ":INDEX";
        public const string RESET = ":ResetVariables";
        public const string LOAD_DLL = ":LoadDll";
        public const string SEARCH = ":Search";
        public const string CREATE = ":CreateInstance";
        public const string IS_INSTANTIATED = ":IsSearchObjectInstantiated";
        public const string GETLIST_OF_FIELDS = ":GetListOfFieldsForIndexing";
        public const string GETLIST_FROM_XML = ":GetDllNameAndCategoryFromXmlFile";
        public const string PARAMS = ":PARAMS";
    }
}
