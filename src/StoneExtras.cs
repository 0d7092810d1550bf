/*
 * Drives the overlay visuals on one stone: a weakness layer, a poison object, a rotated blocker
 * and a multicolor bonus sprite picked by skin and direction. Each bonus setter stores the skin
 * and type, destroys any `extra` child, hides the multicolor renderer, resets its rotation and
 * picks a sprite. For a non-negative skin it then starts a countdown, and Update shows the
 * renderer again once `GameControl.multicolorTimer` seconds have passed. Start re-applies the
 * inspector bonus fields unless a setter has already set `started`.
 */
using UnityEngine;

public class StoneExtras : MonoBehaviour
{
    /// <summary>
    /// Indexed by skin minus one in SetWeak, so skin 1 uses element 0.
    /// </summary>
    public Sprite[] weakStones;
		/// <summary>
		/// Shared sprite for skins 9 and above when the bonus points one way (left, right, up or
		/// down); only rotation tells the directions apart.
		/// </summary>
		public Sprite multiColorRight;
		public Sprite multiColorHorizontal;
    /// <summary>
    /// These per-skin arrays are indexed directly by skin, and the directional setters read them
    /// only for skins 0 to 8.
    /// </summary>
    public Sprite[] multiStonesHorizontal;
    public Sprite[] multiStonesVertical;
    public Sprite[] multiStonesBottom;
    public Sprite[] multiStonesTop;
    public Sprite[] multiStones4Sides;
    public SpriteRenderer weak;
    public GameObject poison;
    public SpriteRenderer multicolor;
    public GameObject blocker;
    private SpriteRenderer render;
    /// <summary>
    /// Length in seconds of the delay before the multicolor renderer is shown, read from
    /// GameControl when the component is created.
    /// </summary>
    private float timer = GameControl.multicolorTimer;

    public int currentWeakness = 0;
    /// <summary>
    /// -1 means no bonus; the setters treat any negative skin as clearing that axis.
    /// </summary>
    public int horizontalBonus = -1;
    public int verticalBonus = -1;
    public enum horizontalType
    {
        none = 0,
        left = 1,
        right = 2,
        full = 3
    }
    public enum verticalType
    {
        none = 0,
        up = 1,
        down = 2,
        full = 3
    }

    public horizontalType horizontalBonusType = horizontalType.none;
    public verticalType verticalBonusType = verticalType.none;

    /// <summary>
    /// Set by a bonus setter that shows a bonus; Start then returns without re-applying the
    /// inspector fields, so the visual that setter chose is left in place.
    /// </summary>
    private bool started = false;

    /// <summary>
    /// Seconds left before the multicolor renderer is shown; 0 means no reveal is pending.
    /// </summary>
    private float time = 0f;

    void Start()
    {
        if(started) return;
        // The vertical call runs second and resets the renderer's rotation to zero again.
        SethorizontalBonus(horizontalBonus, horizontalBonusType);
        SetverticalBonus(verticalBonus, verticalBonusType);
    }

    void Update()
    {
        // Counts down only while a reveal is pending; clamping to 0 makes the renderer turn on
        // once per countdown.
        if(time > 0)
        {
            time -= Time.deltaTime;
            if(time <= 0)
            {
                multicolor.enabled = true;
                time = 0;
            }
        }
    }

    /// <summary>
    /// Restarts the countdown from the full timer, so calling again before it ends pushes the
    /// reveal back.
    /// </summary>
    void timedEnableMulticolor()
    {
        time = timer;
    }

    /// <summary>
    /// A positive skin shows weakStones[skin-1] and enables every renderer under `weak`, `weak`
    /// included; zero or less disables them all. For example, skin 2 shows weakStones[1].
    /// </summary>
    public void SetWeak(int skin)
    {
        if(weak == null) return;
        currentWeakness = skin;
        if(skin > 0)
        {
            weak.sprite = weakStones[skin-1];
            SpriteRenderer[] rs = weak.GetComponentsInChildren<SpriteRenderer>();
            foreach(SpriteRenderer r in rs) r.enabled = true;
        }
        else
        {
            SpriteRenderer[] rs = weak.GetComponentsInChildren<SpriteRenderer>();
            foreach(SpriteRenderer r in rs) r.enabled = false;
        }
    }

    public void SetPoison(bool state = true)
    {
        if(poison != null) poison.SetActive(state);
    }

    /// <summary>
    /// Rotation is zeroed first so each Rotate below gives an absolute angle: (-1,-1) gives 0°,
    /// (1,-1) gives 90°, (1,1) gives 180° and (-1,1) gives -90° about z. Any other pair hides the
    /// blocker.
    /// </summary>
    public void SetBlock(int X, int Y)
    {
        if(blocker == null) return;
        Quaternion normal = blocker.transform.rotation;
        normal.eulerAngles = Vector3.zero;
        blocker.transform.rotation = normal;
        if(X == -1 && Y == -1)
        {
            blocker.SetActive(true);
        }
        else if(X == 1 && Y == -1)
        {
            blocker.SetActive(true);
            blocker.transform.Rotate(0,0,90);
        }
        else if(X == 1 && Y == 1)
        {
            blocker.SetActive(true);
            blocker.transform.Rotate(0,0,180);
        }
        else if(X == -1 && Y == 1)
        {
            blocker.SetActive(true);
            blocker.transform.Rotate(0,0,-90);
        }
        else
            blocker.SetActive(false);
    }

    private GameObject extra;

    /// <summary>
    /// Clears both axes through the normal setters; with a negative skin those setters play no
    /// sound and log no event.
    /// </summary>
    public void ResetMulticolor()
    {
        horizontalBonus = -1;
        horizontalBonusType = horizontalType.none;
        SethorizontalBonus(horizontalBonus, horizontalBonusType);
        verticalBonus = -1;
        verticalBonusType = verticalType.none;
        SetverticalBonus(verticalBonus, verticalBonusType);
        if(extra != null) Destroy(extra);
    }

    /// <summary>
    /// Marks both axes as full and shows the four-sided sprite multiStones4Sides[skin] for any
    /// non-negative skin. A negative skin hides the renderer and sets both types back to none.
    /// </summary>
    public void SetBothBonus(int skin)
    {
        if(multicolor == null) return;
        if(extra != null) Destroy(extra);
        multicolor.enabled = false;
        horizontalBonus = skin;
        horizontalBonusType = horizontalType.full;
        verticalBonus = skin;
        verticalBonusType = verticalType.full;
        // Zeroing the rotation keeps the result the same whatever an earlier setter rotated it to.
        Quaternion normal = multicolor.transform.rotation;
        normal.eulerAngles = Vector3.zero;
        multicolor.transform.rotation = normal;
        if(skin >= 0)
        {
            multicolor.sprite = multiStones4Sides[skin];
            timedEnableMulticolor();
            started = true;

            GameControl.audioPlayer.bonusActivation.play();
            GameControl.trackLevelInfo(GameControl.EventType.BonusActivation, string.Empty);
        }
        else
        {
            multicolor.enabled = false;
            horizontalBonusType = horizontalType.none;
            verticalBonusType = verticalType.none;
        }
    }

    /// <summary>
    /// Shows the horizontal sprite on multicolor and adds a child GameObject named "extra" that
    /// carries the matching vertical sprite, overlaid at zero offset. This path plays no sound and
    /// logs no event. The child stays until the next setter or ResetMulticolor destroys it.
    /// </summary>
    public void SetBothBonusOld(int skin)
    {
        if(multicolor == null) return;
        if(extra != null) Destroy(extra);
        multicolor.enabled = false;
        horizontalBonus = skin;
        horizontalBonusType = horizontalType.full;
        verticalBonus = skin;
        verticalBonusType = verticalType.full;
        Quaternion normal = multicolor.transform.rotation;
        normal.eulerAngles = Vector3.zero;
        multicolor.transform.rotation = normal;
        if(skin >= 0)
        {
            multicolor.sprite = multiStonesHorizontal[skin];
       
			extra = new GameObject("extra", new System.Type[] { typeof(SpriteRenderer) });


			Quaternion normal2 = extra.transform.rotation;
			normal2.eulerAngles = Vector3.zero;
			extra.transform.rotation = normal2;

			// The parent is set before the local position and scale, so those values are relative
			// to the multicolor object.
			extra.transform.parent = multicolor.gameObject.transform;


			extra.transform.localPosition = Vector3.zero;
			extra.transform.localScale = Vector3.one;
			extra.GetComponent<SpriteRenderer>().sprite = multiStonesVertical[skin];
            timedEnableMulticolor();
            started = true;
        }
        else
        {
            multicolor.enabled = false;
            horizontalBonusType = horizontalType.none;
            verticalBonusType = verticalType.none;
        }
    }

    /// <summary>
    /// Skins 0 to 8 use the per-skin arrays and 9 and above use the shared sprites. Left uses
    /// multiStonesTop rotated 90°, or multiColorRight rotated 180°. Right uses multiStonesBottom
    /// rotated 90°, or multiColorRight unrotated. For example, skin 3 with left shows
    /// multiStonesTop[3] turned 90°.
    /// </summary>
    public void SethorizontalBonus(int skin, horizontalType type = horizontalType.full, bool multi = false)
    {
        if(multicolor == null) return;
        if(extra != null) Destroy(extra);
        multicolor.enabled = false;
        horizontalBonus = skin;
        horizontalBonusType = type;
        Quaternion normal = multicolor.transform.rotation;
        normal.eulerAngles = Vector3.zero;
        multicolor.transform.rotation = normal;
        if(skin >= 0)
        {
            // Every branch below assigns the sprite again.
            multicolor.sprite = multiStonesHorizontal[skin];
            if(type == horizontalType.left)
            {
                if(skin < 9)
                {
                    multicolor.sprite = multiStonesTop[skin];
                    multicolor.transform.Rotate(0,0,90);
                }
                else
                {
                    multicolor.sprite = multiColorRight;
                    multicolor.transform.Rotate(0,0,180);
                }
            }
            else if(type == horizontalType.right)
            {
                if(skin < 9)
                {
                    multicolor.sprite = multiStonesBottom[skin];
                    multicolor.transform.Rotate(0,0,90);
                }
                else
                {
                    multicolor.sprite = multiColorRight;
                }
            }
            else
            {
                if(skin < 9)
                {
                    multicolor.sprite = multiStonesHorizontal[skin];
                }
                else
                {
                    multicolor.sprite = multiColorHorizontal;
                }
            }


           // The renderer stays hidden until this countdown runs out in Update.
           timedEnableMulticolor();
            started = true;

            GameControl.audioPlayer.bonusActivation.play();
            GameControl.trackLevelInfo(GameControl.EventType.BonusActivation, string.Empty);
        }
        else
        {
            // For a negative skin the type is forced to none, whatever type was passed.
            multicolor.enabled = false;
            horizontalBonusType = horizontalType.none;
        }
    }

    /// <summary>
    /// Works like the horizontal setter, on the other axis. Up uses multiStonesTop unrotated, or
    /// multiColorRight rotated 90°. Down uses multiStonesBottom, or multiColorRight rotated -90°.
    /// Full uses multiStonesVertical[skin], or multiColorHorizontal turned 90° for skins 9 and
    /// above.
    /// </summary>
    public void SetverticalBonus(int skin, verticalType type = verticalType.full, bool multi = false)
    {
        if(multicolor == null) return;
        if(extra != null) Destroy(extra);
        multicolor.enabled = false;
        verticalBonus = skin;
        verticalBonusType = type;
        Quaternion normal = multicolor.transform.rotation;
        normal.eulerAngles = Vector3.zero;
        multicolor.transform.rotation = normal;
        if(skin >= 0)
        {
            multicolor.sprite = multiStonesVertical[skin];
            if(type == verticalType.up)
            {
                if(skin < 9)
                {
                    multicolor.sprite = multiStonesTop[skin];
                }
                else
                {
                    multicolor.sprite = multiColorRight;
                    multicolor.transform.Rotate(0,0,90);
                }
            }
            else if(type == verticalType.down)
            {
                if(skin < 9)
                {
                    multicolor.sprite = multiStonesBottom[skin];
                }
                else
                {
                    multicolor.sprite = multiColorRight;
                    multicolor.transform.Rotate(0,0,-90);
                }
            }
            else
            {
                if(skin < 9)
                {
                    multicolor.sprite = multiStonesVertical[skin];
                }
                else
                {
                    multicolor.sprite = multiColorHorizontal;
                    multicolor.transform.Rotate(0,0,90);
                }
            }
            timedEnableMulticolor();
            started = true;

            GameControl.audioPlayer.bonusActivation.play();
            GameControl.trackLevelInfo(GameControl.EventType.BonusActivation, string.Empty);
        }
        else
        {
            multicolor.enabled = false;
            verticalBonusType = verticalType.none;
        }
    }
}
