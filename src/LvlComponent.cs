/*
 * Lays out the level-unlock strip, centred on its parent: a start marker and label, a progress
 * bar, a row of unit markers, and an end marker and label. Init sets up the ListView so that each
 * unit shows full when its index is at or before the current position. Init also caches the bar
 * widget, the marker y and the half-width of the start marker. SetData relies on those cached
 * values, so it must follow Init. The layout itself runs in a coroutine that first yields once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主场景 关卡解锁部分管理
/// </summary>
public class LvlComponent : MonoBehaviour
{
    /// <summary>
    /// 起始标记
    /// </summary>
    public Transform start;

    /// <summary>
    /// 终结标记
    /// </summary>
    public Transform end;

    /// <summary>
    /// 开始处等级
    /// </summary>
    public UILabel labStart;

    /// <summary>
    /// 终结处等级
    /// </summary>
    public UILabel labEnd;

    /// <summary>
    /// 进度条
    /// </summary>
    public UIProgressBar bar;

    /// <summary>
    /// 进度条宽度
    /// </summary>
    private UIWidget barWid;

    /// <summary>
    /// 列表子物体模板
    /// </summary>
    public LvlComponentUnit unitSrc;

    /// <summary>
    /// 列表
    /// </summary>
    public ListView listUnit;

    /// <summary>
    /// 当前关卡位置
    /// </summary>
    private int curIndex;

    /// <summary>
    /// 标记y坐标值
    /// </summary>
    private float y;
    
    /// <summary>
    /// 标记的宽度
    /// </summary>
    private Vector3 wid;

    /// <summary>
    /// 两个标记之间的间距
    /// </summary>
    public Vector3 startEndSpace = new Vector3(30, 0, 0);

    /// <summary>
    /// 两个关卡之间的间距
    /// </summary>
    public int unitSpace = 70;

    /// <summary>
    /// 进度条transform
    /// </summary>
    private Transform tfBar;

    /// <summary>
    /// 列表数据
    /// </summary>
    private List<int> data = new List<int>();

    /// <summary>
    /// 初始化方法
    /// </summary>
    public void Init()
    {
        // Each item's LvlComponentUnit is stored under "lcu", so the display handler reads it back
        // without a lookup; items without one are skipped.
        listUnit.OnInitItemEvent = (ListItem _it) => {
            LvlComponentUnit tempCom = _it.GetComponent<LvlComponentUnit>();
            _it.AddCustomObj("lcu", tempCom);
        };
        listUnit.OnDisplayItemEvent = (ListItem _it, object _data) => {
            int tempInd = (int)_data;
            LvlComponentUnit tempCom = _it.GetCustomObj<LvlComponentUnit>("lcu");
            if (tempCom==null)
            {
                return;
            }
            // Indices 0 to curIndex show as full; later ones show as empty.
            if (tempInd <=curIndex)
            {
                tempCom.SetFull();
            }
            else
            {
                tempCom.SetEmpty();
            }
        };
        if(listUnit.grid!=null)
        listUnit.grid.cellWidth = unitSpace;
        tfBar = bar.transform;
        barWid = bar.GetComponent<UIWidget>();
        y = start.localPosition.y;
        // Half the start marker's width, less 5, offsets the marker centre from the bar's left
        // end.
        wid = new Vector3(start.GetComponent<UIWidget>().width / 2-5, 0, 0);
    }

    /// <summary>
    /// 设置关卡进度条位置内容等
    /// </summary>
    public void SetData(int _start,int _end,int count,int _curIndex)
    {
        StartCoroutine(waitToDo(_start, _end, count,_curIndex));
    }

    private IEnumerator waitToDo(int _start, int _end, int count, int _curIndex)
    {
        // Yielding a float is not a YieldInstruction, so the coroutine resumes next frame, not
        // after a second.
        yield return 1f;
        // Example: count 5, unitSpace 70 and a spacing of 30 put the bar's left end at -(2 × 70 +
        // 30) = -170. The start marker sits a further half-width to the left.
        start.localPosition = new Vector3(-((count - 1) / 2f * unitSpace + startEndSpace.x),y, 0)-wid;
        tfBar.localPosition = start.localPosition + wid ;
        if (barWid!=null)
        {
            // The width (count - 1) × unitSpace plus 30 on each side gives 4 × 70 + 60 = 340 for
            // count 5, so the strip is centred.
            barWid.width = (count - 1) * unitSpace + (int)startEndSpace.x * 2;
        }
        listUnit.transform.localPosition = tfBar.localPosition + startEndSpace ;
        // The end marker is one bar width plus a half-width right of the bar's start.
        end.localPosition = tfBar.localPosition + new Vector3(barWid.width + wid.x, 0, 0);
        curIndex = _curIndex;
        data.Clear();
        for (int i = 0; i < count; i++)
        {
            data.Add(i);
        }
        listUnit.SetData(data);
        UtilsNGUI.SetText(labStart, _start);
        UtilsNGUI.SetText(labEnd, _end);
        // Example: _curIndex 1 of 5 units gives 2/6 ≈ 0.33 of the bar.
        bar.value = (_curIndex + 1) / (count + 1f);       
    }
}
