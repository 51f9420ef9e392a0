using UnityEngine;
using UnityEditor;
public partial class DEBUGGER {
}
