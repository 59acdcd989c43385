// Stand-in for the NGUI interface kit's widgets: sprites, labels, sliders, the table and grid
// layouts. They hold the values the scripts set; nothing is drawn. Not the real kit.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
}

public class UISprite : UIWidget {
	public string spriteName;
	public float fillAmount = 1f;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISlider : MonoBehaviour {
	public float value;
}

public class UIGrid : MonoBehaviour {
	public float cellWidth;
}

public class UITable : MonoBehaviour {
	const float rowHeight = 100f;

	/// <summary>Lays the active children out in order, one row each, skipping hidden ones.</summary>
	public void Reposition () {
		int row = 0;
		foreach (Transform child in transform) {
			if (child.gameObject.activeSelf) {
				child.localPosition = new Vector3(0, -rowHeight * row, 0);
				row++;
			}
		}
	}
}
