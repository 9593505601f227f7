// Stand-in for the NGUI widgets that the scripts use: nothing is drawn, each keeps what it shows.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISprite : MonoBehaviour {
	public string spriteName = "";
	public Color color = new Color(1, 1, 1, 1);
}

public class UISlider : MonoBehaviour {
	public float value;
}
