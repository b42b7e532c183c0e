namespace UnityEngine.UIElements { class _N {} }
namespace UnityEngine.TextCore { class _N {} }
namespace UnityEngine.SocialPlatforms.Impl { class _N {} }
namespace UnityEngine.Serialization { class _N {} }
namespace UnityEngine.Scripting { class _N {} }
namespace UnityEngine.Audio { class _N {} }
