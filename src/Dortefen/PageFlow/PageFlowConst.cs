namespace Dortefen.PageFlow {
	public class PageFlowConst {
		public enum PageFlowFadePattern { None, AllFade, MenuFade }
		public enum PageFlowPattern { Normal, BackScreenDontDestroy }
	}
}

// Namespaces that the scripts import but take nothing from.
namespace Dortefen.PageFlow.Utility { }
namespace Dortefen.PageFlow.Business { }
namespace Dortefen.Debugger { }
