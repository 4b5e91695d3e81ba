/*
 * Plays a sprite-sheet animation by stepping a cell offset through a square grid on a timer and
 * sending it to the material as _echoUV; Awake works out the grid size and either starts the timer
 * or disables the component, and StartAni and StopAni start and cancel the repeating NextFrame
 * call.
 */
using UnityEngine;

[System.Serializable]
public class SpriteSheetEcho : MonoBehaviour
{
    public bool playRightAway;
    public bool lookAtCam;
    public float res;
    public float cellWidth;
    public float cellHeight;
    public float frameRate;
    private float dimX;
    private float dimY;
    private float cellW;
    private float cellH;
    private float cellsX;
    private Vector2 offset;
    private Material mat;
    private Transform tf;

    public SpriteSheetEcho()
    {
        this.playRightAway = true;
        this.res = 512;
        this.cellWidth = 64;
        this.cellHeight = 64;
        // frameRate is the seconds between frames, so 0.04 gives 25 frames per second.
        this.frameRate = 0.04f;
    }

    public void Awake()
    {
        this.tf = this.transform;
        this.mat = this.renderer.material;
        this.dimX = this.renderer.material.mainTexture.width;
        this.dimY = this.renderer.material.mainTexture.height;
        this.cellW = 1;
        this.cellH = 1;
        // Columns per row, also used as the row count: 512 / 64 gives 8.
        this.cellsX = this.res / this.cellWidth;
        // X starts past the last column and Y one row above the top, so the first NextFrame wraps
        // to column 0 on the top row.
        this.offset.x = this.cellsX;
        this.offset.y = this.cellsX;
        this.mat.SetVector("_echoUV", new Vector4(this.offset.x, this.offset.y, 0, 0));
        if (this.playRightAway)
        {
            this.StartAni();
        }
        else
        {
            this.enabled = false;
        }
    }

    public void StartAni()
    {
        // The IsInvoking check keeps repeated StartAni calls from stacking a second timer, which
        // would double the frame speed.
        if (!this.IsInvoking("NextFrame"))
        {
            this.InvokeRepeating("NextFrame", 0.001f, this.frameRate);
            this.enabled = true;
        }
    }

    public void StopAni()
    {
        // CancelInvoke removes every pending Invoke on this component, not only NextFrame.
        this.CancelInvoke();
        this.enabled = false;
    }

    public void NextFrame()
    {
        if (this.lookAtCam)
        {
            // Looks up the camera by object name on every frame.
            this.tf.LookAt(GameObject.Find("MainCamera").transform);
        }

        this.offset.x = this.offset.x + this.cellW;
        // With 8 cells the first call goes 8 to 9, wraps to column 0 on row 7; later calls walk
        // columns 0 to 7, then drop a row, and after row 0 the row becomes -1 and resets to 7,
        // giving a 64-frame loop.
        if (this.offset.x > this.cellsX - 1)
        {
            this.offset.x = 0;
            this.offset.y = this.offset.y - this.cellH;
        }

        if (this.offset.y < 0)
        {
            this.offset.y = this.cellsX - 1;
        }

        this.mat.SetVector("_echoUV", new Vector4(this.offset.x, this.offset.y, 0, 0));
    }

    public void Main()
    {
    }
}
