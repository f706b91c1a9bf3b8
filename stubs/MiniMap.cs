// Stand-in for the minimap kit (not its code): it only holds what the map and compass follow.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour {
	public GameObject m_Target;
}

public class bl_MMCompass : MonoBehaviour {
	public Transform Target;
}
