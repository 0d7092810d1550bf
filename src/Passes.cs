/*
 * Holds two grids of Pass per board cell, v and h; each Pass flags its line as match, track or
 * gold and owns its ground objects. Gold is sticky: SetNone and Destroy leave a gold pass as it
 * is, and Add keeps its old ground.
 */
using UnityEngine;

public class Passes {

	//passes[width,height]
    public Pass[,] v;
    public Pass[,] h;

	/// <summary>
	/// Every cell of both grids gets its own Pass, so lookups within width and height, indexed [x,
	/// y], never return null.
	/// </summary>
	public Passes(int width, int height)
	{
		v = new Pass[width,height];
		h = new Pass[width,height];

	    for (int x = 0; x < width; x++)
	    {
	        for (int y = 0; y < height; y++)
	        {
	            v[x, y] = new Pass();
	            h[x, y] = new Pass();
	        }
	    }

	}

}

public class Pass
{

    public GameObject ground; //chão da linha do tabuleiro
    public GameObject ground2; //chão da coluna do tabuleiro
    public bool match; //marca se é um match
    public bool track; //marca se contém o comportamento de linha - será verificado se o item poderá iniciar o techo do sistema
    public bool gold; //marca rotas de ouro

    public Pass()
    {
        match = false;
        track = false;
        gold = false;
        ground = null;
    }

    public void Destroy()
    {
		// Gold ground is never removed here; other ground is hidden first because Unity destroys
		// objects only at the end of the frame.
		if (!gold && ground != null)
        {
            ground.SetActive(false);
            GameObject.Destroy(ground);
        }
    }

    public void Add(GameObject newGround)
    {
        // A gold pass discards the new ground and keeps the old; otherwise the new one replaces
        // and destroys the old.
        if (gold)
        {
            GameObject.Destroy(newGround);
        }
        else
        {
            if (ground != null)
            {
                GameObject.Destroy(ground);
            }
            ground = newGround;
        }
    }

    public void AddDPass(GameObject newGround2)
    {
        //ordem dos dois passes definida internamente ao prefab
        if (gold)
        {
            if (ground2 == null)
            {
                ground2 = newGround2;
                ground2.transform.parent = ground.transform;
            }
            else
            {
                GameObject.Destroy(newGround2);
            }
        }
        else
        {
            if (ground2 != null)
            {
                GameObject.Destroy(ground2);
            }
            ground2 = newGround2;
            ground2.transform.parent = ground.transform;
        }
    }

    #region GETS
    //passes não possuem nenhum comportamento
    public bool IsNone()
    {
        return !match && !track && !gold;
    }

    public bool IsMatch()
    {
        return match;
    }

    public bool IsTrack()
    {
        return track;
    }

    public bool IsGold()
    {
        return gold;
    }

    public bool IsTrackOrMatch()
    {
        return track || match;
    }

    public bool IsTrackOrGold()
    {
        return track || gold;
    }
    #endregion

    #region SETS

    public void SetNone()
    {
        if (!gold)
        {
            match = false;
            track = false;
        }
    }

    public void SetMatch()
    {
        match = true;
    }

    public void SetTrack()
    {
        track = true;
    }

    public void SetGold()
    {
        // Gold implies match and requires ground to carry a MatchControl.
        gold = true;
        match = true;
        ground.GetComponent<MatchControl>().SetGold();
    }

    public void ResetMatch()
    {
        match = false;
    }

    public void ResetTrack()
    {
        track = false;
    }

    public void ResetGold()
    {
        // Clears only gold; the match flag set by SetGold stays.
        gold = false;
    }

    #endregion
}
