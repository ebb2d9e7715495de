/*
 * Supplies document lists for the text screens. Only the AIP list is fetched, through the
 * synchronous ServiceManager.getAIPList; the POH, ERSA, DAP and AIP SUP lists always come back
 * empty.
 */
namespace SydeRo
{
    using System.Collections.Generic;
    public class TextRepository
    {
        public TextRepository()
        {
        }

        public List<TextListItem> getPOHList()
        {
            return new List<TextListItem>();
        }

        /// <summary>
        /// Network or JSON errors from ServiceManager.getAIPList reach the caller.
        /// </summary>
        public List<TextListItem> getAIPList()
        {
            return ServiceManager.getAIPList();
        }

        public List<TextListItem> getERSAList()
        {
            return new List<TextListItem>();
        }

        public List<TextListItem> getDAPList()
        {
            return new List<TextListItem>();
        }

        public List<TextListItem> getAIPSUPList()
        {
            return new List<TextListItem>();
        }
    }
}
