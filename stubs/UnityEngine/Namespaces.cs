// Stand-in for Unity namespaces that the scripts import but take nothing from: empty placeholders so that their using lines compile.
namespace UnityEngine.UIElements { class _N {} }
namespace UnityEngine.TextCore { class _N {} }
namespace UnityEngine.SocialPlatforms.Impl { class _N {} }
namespace UnityEngine.Serialization { class _N {} }
namespace UnityEngine.Scripting { class _N {} }
namespace UnityEngine.Audio { class _N {} }
