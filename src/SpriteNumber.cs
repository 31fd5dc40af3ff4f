/*
 * Shows an integer with digit images taken from its child Images, drawn through SpriterNumberMgr.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteNumber : MonoBehaviour {

    public UiMgr.NumSpriteEnum color;
    public bool beCell;//小数点模式吗
    public bool beShowZero;//前面补0

    private Image[] NumImage;
    private int nums;
    private int curnums = -1;

    /// <summary>
    /// Each child is one digit slot. With no children NumImage stays null and nothing is ever
    /// drawn.
    /// </summary>
    private void Awake()
    {
        int childcount = this.transform.childCount;
        if (childcount != 0)
        {
            NumImage = new Image[childcount];
        }

        for (int i = 0; i < childcount; i++)
        {
            NumImage[i] = this.transform.GetChild(i).GetComponent<Image>();
        }
    }

    /// <summary>
    /// Redraws when the stored number differs from the last one drawn here. curnums starts at -1,
    /// so the first frame draws 0 if setNumber was never called. It also draws a number set before
    /// SpriterNumberMgr existed.
    /// </summary>
    void Update ()
    {
        if (NumImage != null)
        {
            if (curnums != nums)
            {
                curnums = nums;
                if (SpriterNumberMgr.self)
                {
                    SpriterNumberMgr.self.SetImageNumber(nums, NumImage, color, beCell, beShowZero);
                }
            }
        }
	}
    public void setNumber(int num)
    {
        nums = num;

        if (NumImage != null)
        {
			if(SpriterNumberMgr.self)
			{
				SpriterNumberMgr.self.SetImageNumber(num, NumImage, color, beCell, beShowZero);
			}	
        }

    }
    public void setNumber(float num)
    {
        // The cast cuts the fraction toward zero: 3.9 shows 3 and -3.9 shows -3.
        nums = (int)num;

        if (NumImage != null)
        {
			if(SpriterNumberMgr.self)
			{
				SpriterNumberMgr.self.SetImageNumber(nums, NumImage, color, beCell, beShowZero);	
			}
        }
    }
}
