/*
 * Moves an indicator image onto a level button. Awake collects every LevelButton under the parent,
 * and SetToLevel reparents the indicator to the first one whose level matches; nothing changes
 * when none match.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelIndicator : MonoBehaviour
{

    private Image indicator;
    private RectTransform rect;

    private LevelButton[] levels;

    private void Awake()
    {
        indicator = GetComponent<Image>();
        rect = GetComponent<RectTransform>();
        levels = transform.parent.GetComponentsInChildren<LevelButton>();
    }

    private void Start()
    {

    }
	
	private void Update ()
    {
	    
    }

    public void SetToLevel(int levelId)
    {
        foreach(LevelButton level in levels)
        {
            if(level.level == levelId)
            {
                transform.parent = level.transform;
                
                // Only x is reset to 0 under the new parent; y and z keep their previous local
                // values.
                Vector3 pos = rect.localPosition;
                float offset = 0;
                pos.x = offset;
                
                rect.localPosition = pos;

                break;
            }
        }        
    }

}
