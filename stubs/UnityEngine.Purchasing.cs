// Stand-in for Unity's in-app purchasing package (namespace UnityEngine.Purchasing). The main menu
// imports it but calls nothing in it, so it is empty: no store runs here.
namespace UnityEngine.Purchasing { }
