/*
 * A single instance shared by the whole process, whose field any script can set and read.
 */
namespace Dortefen.PageFlow {
	public class PageFlowDataStorage {
		public static readonly PageFlowDataStorage Instance = new PageFlowDataStorage();

		public string displayPopupPrefabName;
	}
}
