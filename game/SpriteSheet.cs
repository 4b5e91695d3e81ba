/*
 * Animates a sprite sheet by stepping the material's main texture offset through a grid of cells,
 * left to right and from the top row down. A repeating timer drives it only while the component is
 * enabled, and it loops after frames cells.
 */
using UnityEngine;

[System.Serializable]
public class SpriteSheet : MonoBehaviour {

	public int frames;
	public float rate;
	public float cellWidth;
	public float cellHeight;
	
	int frame;
	float dimX;
	float dimY;
	float cellW;
	float cellH;
	Vector2 offset;
	Material mat;
	float blah;
	Renderer rend;
	
	public SpriteSheet() {
		rate = 0.05f;
		cellWidth = 64;
		cellHeight = 64;
		frame = 1;
	} 
	
	public virtual void OnEnable ()  {
		rend.enabled = true;
		// rate is read only here, so a change to it takes effect at the next enable.
		InvokeRepeating("NextFrame", 0.01f, rate);
	}
	
	public virtual void OnDisable ()  {
		CancelInvoke();
		rend.enabled = false;
	}
	
	public virtual void Awake ()  {
		rend = renderer;
		mat = renderer.material;
		dimX = renderer.material.mainTexture.width;
		dimY = renderer.material.mainTexture.height;
		// Cell size as a fraction of the texture: a 256-pixel width with 64-pixel cells gives
		// 0.25.
		cellW = 1/(dimX/cellWidth);
		cellH = 1/(dimY/cellHeight);
		offset.x = 0;
		offset.y = (1-cellH);
		mat.SetTextureOffset("_MainTex", offset);
	}
	
	public virtual void NextFrame ()  {
		offset.x += cellW;
		if(offset.x >= 1 - cellW / 2) {
			offset.x = 0;
			offset.y -= cellH;
		}
		if(!(offset.y >= 0))
			offset.y = (1-cellH);
		mat.SetTextureOffset("_MainTex", offset);
		frame ++;
		if(frame > frames) {
			frame = 1;
			// Set one cell left of zero, so the next NextFrame adds cellW and lands on the first
			// column again.
			offset.x = -cellW;
			offset.y = (1-cellH);
		}
	}
	
	public virtual void Main ()  {
	}
}
