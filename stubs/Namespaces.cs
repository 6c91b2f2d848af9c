// Stands in for namespaces the game imports but takes nothing from (third-party and the maker's modules).
// 同じアセンブリ内なら型のない空の namespace 宣言だけで using が通る
namespace com.dornetro.unityLibraries.Utilities { }
namespace com.dornetro.unityLibraries.TwitterAPI { }
namespace com.dornetro.unityLibraries.ScriptRunner { }
namespace net.talvira.cs.unityUtil { }
namespace net.talvira.cs.game.UnityHandyModules.StatusManagement { }
namespace net.talvira.cs.game.LuckySphere { }
namespace equipment { }
namespace NCMB { }
namespace SimpleJSON { }
namespace XUPorterJSON { }
