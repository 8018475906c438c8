// Small working replacement of the NGUI UI kit, written from the game's calls: UITexture keeps its texture.
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] protected Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}
}
