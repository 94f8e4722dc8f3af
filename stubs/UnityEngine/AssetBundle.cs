// Engine stand-in (UnityEngine): an asset bundle holding one Sprite or Texture2D, in the stand-in bundle format below.
//
// Stand-in bundle format: UTF-8 text, one item a line (blank lines and '\r' ignored):
//	STANDIN-BUNDLE
//	Sprite            (or Texture2D: the type of mainAsset)
//	<asset name>
//	<width> <height>  (pixels, integers)
// A Sprite covers the whole texture. Anything else is "not an asset bundle".
using System;
using System.Text;

namespace UnityEngine {
	/// <summary>A loaded stand-in asset bundle; mainAsset is its Sprite or Texture2D.</summary>
	public class AssetBundle : Object {
		private const string MAGIC = "STANDIN-BUNDLE";

		public Object mainAsset { get; private set; }

		/// <summary>Frees the bundle; with iUnloadAllLoadedObjects its loaded asset is destroyed too.</summary>
		public void Unload(bool iUnloadAllLoadedObjects) {
			if(iUnloadAllLoadedObjects && mainAsset != null) { mainAsset.mDestroyed = true; }
			mainAsset = null;
		}

		/// <summary>The bundle the bytes hold, or null when they are not a stand-in bundle.</summary>
		internal static AssetBundle read(byte[] iBytes) {
			string[] lLines;
			try {
				lLines = new UTF8Encoding(false, true).GetString(iBytes).Replace("\r", "").Split('\n', StringSplitOptions.RemoveEmptyEntries);
			} catch(ArgumentException) {
				return null;
			}
			if(lLines.Length < 4 || lLines[0] != MAGIC || (lLines[1] != "Sprite" && lLines[1] != "Texture2D")) { return null; }
			string[] lSize = lLines[3].Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int lWidth, lHeight;
			if(lSize.Length != 2 || !int.TryParse(lSize[0], out lWidth) || !int.TryParse(lSize[1], out lHeight)) { return null; }
			Texture2D lTexture = new Texture2D(lWidth, lHeight);
			lTexture.name = lLines[2];
			AssetBundle lBundle = new AssetBundle();
			lBundle.name = lLines[2];
			if(lLines[1] == "Sprite") {
				Sprite lSprite = Sprite.Create(lTexture, new Rect(0, 0, lWidth, lHeight), new Vector2(0.5f, 0.5f));
				lSprite.name = lLines[2];
				lBundle.mainAsset = lSprite;
			} else {
				lBundle.mainAsset = lTexture;
			}
			return lBundle;
		}
	}
}
