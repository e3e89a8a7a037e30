// Stand-in for the DG.Tweening (DOTween) and Adfurikun namespaces, which src names only in using lines: they exist and hold nothing usable.
namespace DG.Tweening { internal static class NamespaceMarker { } }
namespace Adfurikun { internal static class NamespaceMarker { } }
