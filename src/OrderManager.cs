/*
 * Spawns product pieces on board cells, collects them when a track runs through them, and removes
 * them when a production area hits them. Update works from GameControl.currentBoardState: in check
 * it spawns through CreatePiece, which has AvoidEmptyAndPlant or CloseToPlant pick a cell and
 * leave the orientation in the shared isVertical field. In growth, a piece lying on a track goes
 * to GetOrder, which updates the static counts, bonus strength and score, animates the piece away
 * and drops it from currentPieces. The score multiplier doubles with each scoring collection and
 * returns to 2 on every move change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OrderManager : MonoBehaviour
{
    public GameObject collectTarget;
    public GameObject piecePrefab;
    /// <summary>
    /// Pieces now on the board; spawning stops once the count reaches GameControl.maxAtBoard or
    /// maxProductSpaces, and GetOrder and RemoveOrder take pieces out of it.
    /// </summary>
    public List<OrderPiece> currentPieces = new List<OrderPiece>();
    /// <summary>
    /// Uniform scale of a spawned piece; water pieces use scale2 instead.
    /// </summary>
    public float scale = 3.0f;
    public float scale2 = 2.5f;
    /// <summary>
    /// Move count the board must reach before the check state spawns again; each spawn sets it to
    /// Moves plus GameControl.movesToApear, e.g. Moves 10 with movesToApear 3 gives 13.
    /// </summary>
    int moveCount;
    /// <summary>
    /// Shift of a piece's visual toward the second cell it covers: along x for vertical pieces,
    /// along y for horizontal ones.
    /// </summary>
    float matchEffectOffset = 2.0f;
    /// <summary>
    /// Seconds a collected or removed piece lives on so its Collect animation can play.
    /// </summary>
    float destroyPieceDelay = 1.5f;
    float afterProductCollectDelay = 0.5f;
    GameManager gm;
    CollectOrders collect;
    /// <summary>
    /// Orientation chosen by the last placement search; AvoidEmptyAndPlant and CloseToPlant write
    /// it and CreatePiece reads it right after, so search and spawn must run back to back.
    /// </summary>
    bool isVertical;
    int getsMultiplier = 2;
    /// <summary>
    /// Random draws allowed in one placement search before it gives up and returns null.
    /// </summary>
    int maxPlaceTries = 1000;

    // Use this for initialization
    void Start()
    {
        // The GameManager must sit on the same GameObject, and collectTarget must be assigned
        // before Start.
        gm = GetComponent<GameManager>();
        collect = collectTarget.GetComponent<CollectOrders>();

        // Static fields keep their values across scene loads, so the shared counter is reset here.
        GameControl.numberOfActiveProducts = 0;
        getsMultiplier = 2;

        // OnDestroy must remove this handler, since a static event keeps it and would go on
        // calling into the destroyed component.
        GameControl.onMovesChange += onMovesChanged;

    }

    void OnDestroy()
    {
        GameControl.onMovesChange -= onMovesChanged;
    }

    /// <summary>
    /// The value is ignored; any move change ends the doubling chain.
    /// </summary>
    public void onMovesChanged (string value) {
        getsMultiplier = 2;
    }

    // Update is called once per frame
    void Update()
    {
              
        // While the editor flag is set nothing runs, not even the count update at the end.
        if (GameControl.usingEditor) return;
        if (GameControl.useOrders || GameControl.useProducts)
        {
            switch (GameControl.currentBoardState)
            {
                case GameControl.BoardState.none:
                    break;
                case GameControl.BoardState.check:

                    // Spawning waits for the level's first-show move count, then for moveCount.
                    if (GameControl.Moves < GameControl.movesToFirstShow) break;

                    if (GameControl.Moves < moveCount) break;

                    // Either cap blocks spawning: with 3 pieces and caps 5 and 3 nothing is added.
                    if (currentPieces.Count >= GameControl.maxAtBoard || currentPieces.Count >= GameControl.maxProductSpaces) break;

                    // One piece is created at once; larger batches go through the coroutine, which
                    // spaces them 0.05 s apart and rechecks the caps before each.
                    if (GameControl.productsPerApear <= 1)
                    {
                        OrderPiece temp = CreatePiece();
                        // A null result leaves moveCount unchanged, so the check state tries again
                        // next frame.
                        if (temp != null)
                        {
                            currentPieces.Add(temp);
                        }
                    }
                    else {
                        CreatePieces(GameControl.productsPerApear);
                    }


                    break;
                case GameControl.BoardState.growth:

                    // Stays set while pieces are being collected; it is cleared below only on a
                    // frame where no piece sits on a track.
                    GameControl.procesingOrders = true;
                    
                    if (currentPieces.Count > 0 && gm.gameBoard.IsStable() && !GameControl.gameEnd)
                    {
                        int count = currentPieces.Count;
                        // A vertical piece is tested against the v grid and a horizontal one
                        // against the h grid at its anchor; the first one on a track is collected
                        // and Update returns, so at most one piece goes per frame and the flag
                        // reset and count update are skipped for that frame.
                        for (int i = 0; i < count; i++)
                        {
                            if (currentPieces[i].isVertical)
                            {
                                if (gm.passes.v[currentPieces[i].position.x, currentPieces[i].position.y].IsTrack())
                                {
									gm.plant.AbortGrowthDelayed(afterProductCollectDelay);
                                    GetOrder(currentPieces[i]);
                                    return;
                                }
                            }
                            else {
                                if (gm.passes.h[currentPieces[i].position.x, currentPieces[i].position.y].IsTrack())
                                {
									gm.plant.AbortGrowthDelayed(afterProductCollectDelay);
                                    GetOrder(currentPieces[i]);
                                    return;
                                }

                            }

                        }
                    }


                    GameControl.procesingOrders = false;


                    break;
                case GameControl.BoardState.activation:

                    // Same track test as in growth, but nothing is collected: a piece on a track
                    // only makes Update return early, skipping the count update at its end.
                    if (currentPieces.Count > 0 && gm.gameBoard.IsStable() && !GameControl.gameEnd)
                    {
                        int count = currentPieces.Count;
                        for (int i = 0; i < count; i++)
                        {
                            if (currentPieces[i].isVertical)
                            {
                                if (gm.passes.v[currentPieces[i].position.x, currentPieces[i].position.y].IsTrack())
                                {
                                    return;
                                }
                            }
                            else
                            {
                                if (gm.passes.h[currentPieces[i].position.x, currentPieces[i].position.y].IsTrack())
                                {
                                    return;
                                }

                            }

                        }
                    }


                    break;
                case GameControl.BoardState.explode:
                    break;
            }
        }

        // Mirrors currentPieces.Count into the static counter on every frame that reaches this
        // line.
        GameControl.numberOfActiveProducts = currentPieces.Count;
    }

    #region REMOVE RANDOM PIECES

    //procura um (x,y) do tabuleiro que não está vazio e que não é trilho
    public BoardPosition AvoidEmptyAndPlant(int min, int maxWidth, int maxHeight)
    {
        // The same instance is changed on each draw and returned; it stays (0,0) if the range
        // check below fails.
        BoardPosition pos = new BoardPosition(0, 0);

        bool hasError = true;
        int tries = 0;

        // Searches only if at least one axis spans two or more values; otherwise (0,0) comes back
        // without any of the checks below.
        if (maxWidth - min >= 1 || maxHeight - min >= 1)
        {
            do
            {
                if (++tries > maxPlaceTries) return null;
                // Integer Random.Range excludes its upper bound, hence +1: min 0 and maxWidth 6
                // give x from 0 to 6.
                pos.x = Random.Range(min, maxWidth + 1);
                pos.y = Random.Range(min, maxHeight + 1);

                if (gm.passes.h[pos.x, pos.y].IsTrack() && gm.passes.v[pos.x, pos.y].IsTrack())
                {
                    hasError = true;
                    continue;
                }

                if (gm.iBoard(pos).panel.pnd.isEmpty)
                {
                    hasError = true;
                    continue;
                }

                hasError = false;

                // Random orientation unless a track is present: an h track forces vertical, a v
                // track alone forces horizontal.
                isVertical = Random.Range(0, 2) == 0;

                if (gm.passes.h[pos.x, pos.y].IsTrack() || gm.passes.v[pos.x, pos.y].IsTrack())
                {
                    isVertical = gm.passes.h[pos.x, pos.y].IsTrack();
                }

                // A vertical piece also covers (x+1, y) and a horizontal one (x, y+1); that second
                // cell must not be empty either.
                int vx = isVertical ? 1 : 0;
                int vy = isVertical ? 0 : 1;

                BoardPosition otherPos = new BoardPosition(pos.x + vx, pos.y + vy);


                if (gm.iBoard(otherPos).panel.pnd.isEmpty)
                {
                    hasError = true;
                    continue;
                }

                bool existe = false;

                // A piece of the other orientation may share the anchor; only a same-orientation
                // piece rejects the cell.
                foreach (var item in currentPieces)
                {
                    if (item.position.Equal(pos) && item.isVertical == isVertical)
                    {
                        existe = true;
                    }
                }

                if (existe)
                {
                    hasError = true;
                    continue;
                }



            } while (hasError);
        }
        return pos;
    }

    //procura um (x,y) próximo do plant
    public BoardPosition CloseToPlant(int min, int maxWidth, int maxHeight)
    {
        BoardPosition pos = new BoardPosition(0, 0);

        bool hasError = true;
        bool searching = true;
        int exceptionQtd = 2; //1 - 3 matriz 3x3, 2 - 5 matriz 5x5
        int tries = 0;

        if (maxWidth - min >= 1 || maxHeight - min >= 1)
        {
            do
            {
                if (++tries > maxPlaceTries) return null;

                pos.x = Random.Range(min, maxWidth + 1);
                pos.y = Random.Range(min, maxHeight + 1);

                bool existe = false;

                // Same orientation rule as AvoidEmptyAndPlant, but the second covered cell is not
                // checked here.
                isVertical = Random.Range(0, 2) == 0;

                if (gm.passes.h[pos.x, pos.y].IsTrack() || gm.passes.v[pos.x, pos.y].IsTrack())
                {
                    isVertical = gm.passes.h[pos.x, pos.y].IsTrack();
                }

                foreach (var item in currentPieces)
                {
                    if (item.position.Equal(pos) && item.isVertical == isVertical)
                    {
                        existe = true;
                    }
                }

                hasError = gm.iBoard(pos).panel.pnd.isEmpty || ((gm.passes.h[pos.x, pos.y].IsTrack() && gm.passes.v[pos.x, pos.y].IsTrack())
                                || existe);

                searching = true;

                // Accepts the cell only if an h or v track lies in the window around it; with
                // exceptionQtd 2 and pos (4,4) it scans x and y from 2 to 6, skipping cells
                // gm.IsOffLimits reports.
                for (int i = -exceptionQtd; i <= exceptionQtd; i++)
                {
                    for (int j = -exceptionQtd; j <= exceptionQtd; j++)
                    {
                        if (!gm.IsOffLimits(pos.x + i, pos.y + j))
                        {
                            if (gm.passes.h[pos.x + i, pos.y + j].IsTrack() || gm.passes.v[pos.x + i, pos.y + j].IsTrack())
                            {
                                searching = false;
                            }
                        }
                    }
                }

            } while (hasError || searching);
        }
        return pos;
    }

    #endregion

    #region CREATE PIECES

    /// <summary>
    /// Null results are skipped but still use up one of the qtd turns; the loop ends early once
    /// either cap is reached.
    /// </summary>
    IEnumerator CreatePieceDelayed(int qtd, float time)
    {
        for (int i = 1; i <= qtd; i++)
        {
            if (currentPieces.Count >= GameControl.maxAtBoard || currentPieces.Count >= GameControl.maxProductSpaces) yield break;
            OrderPiece temp = CreatePiece();
            if (temp != null)
            {
                currentPieces.Add(temp);
            }

            yield return new WaitForSeconds(time);
        }
    }

    public void CreatePieces(int qtd)
    {
        if (GameControl.gameEnd) return;

        // Set before the batch starts, so the check state waits movesToApear more moves before
        // another batch.
        moveCount = GameControl.Moves + GameControl.movesToApear;
        StartCoroutine(CreatePieceDelayed(qtd, 0.05f));
    }

    //adiciona uma peça no tabuleiro
    public OrderPiece CreatePiece()
    {
        // Fallback when orderType matches no case: anchor (1,1), horizontal.
        BoardPosition pos = new BoardPosition(1, 1);

        isVertical = false;

        // Width-2 and height-2 keep the second covered cell on the board; width-3 and height-3
        // with a minimum of 1 keep both cells off the outer border. On an 8x8 board free draws
        // 0..6 and the other modes 1..5.
        int lastNoBlockLinePosition = Mathf.Clamp(gm.boardWidth - 2, 0, gm.boardWidth);
        int lastLinePosition = Mathf.Clamp(gm.boardWidth - 3, 0, gm.boardWidth);
        int lastNoBlockColPosition = Mathf.Clamp(gm.boardHeight - 2, 0, gm.boardHeight);
        int lastColPosition = Mathf.Clamp(gm.boardHeight - 3, 0, gm.boardHeight);

        // A 3x3 board has free bounds 1,1 but inner bounds 0,0, so it returns null even in free
        // mode.
        if (lastNoBlockLinePosition == 0 && lastNoBlockColPosition == 0 || lastLinePosition == 0 && lastColPosition == 0) {
            return null;
        }

        int minPosition = 0;
        int minPosition2 = lastLinePosition == 0 || lastColPosition == 0 ? 0 : 1;

        switch (GameControl.orderType)
        {
            case GameControl.OrderType.free:
                pos = AvoidEmptyAndPlant(minPosition, lastNoBlockLinePosition, lastNoBlockColPosition);
                break;
            case GameControl.OrderType.noborders:
                pos = AvoidEmptyAndPlant(minPosition2, lastLinePosition, lastColPosition);
                break;
            case GameControl.OrderType.closeToPlant:
                // CloseToPlant is used only once gm.plant.branchCount exceeds 1; before that the
                // inner area is searched as in noborders.
                if (gm.plant.branchCount > 1)
                {
                    pos = CloseToPlant(minPosition2, lastLinePosition, lastColPosition);
                }
                else {
                    pos = AvoidEmptyAndPlant(minPosition2, lastLinePosition, lastColPosition);
                }
                break;
            default:
                break;
        }

        if (pos == null) return null;

        // E.g. a vertical piece whose cell is drawn at (5, 7) appears at (7, 7, -3).
        float offsetX = isVertical ? matchEffectOffset : 0f;
        float offsetY = isVertical ? 0f : matchEffectOffset;

        Vector3 posToMove = new Vector3(gm.iBoard(pos).piece.position.x + offsetX, gm.iBoard(pos).piece.position.y + offsetY, -3.0f);

        // The object exists before the type is drawn; when no product is still needed it is
        // destroyed again and null returned.
        GameObject temp = (GameObject)Instantiate(piecePrefab, posToMove, Quaternion.identity);

        OrderPiece.orderType type = GetRandomType();

        if (type == OrderPiece.orderType.none)
        {
            Destroy(temp);
            return null;
        }

        temp.transform.localScale = type == OrderPiece.orderType.water ? scale2 * Vector3.one : scale * Vector3.one;

        OrderPiece orderPiece = temp.GetComponent<OrderPiece>();

        orderPiece.SetType(type);

        orderPiece.position = pos;

        orderPiece.isVertical = isVertical;

        moveCount = GameControl.Moves + GameControl.movesToApear;

        PieceDelay(temp);

        return orderPiece;
    }

    //faz a peça aparecer depois de um tempo
    public void PieceDelay(GameObject piece)
    {
        piece.SetActive(false);

        StartCoroutine(PieceDelayed(piece, 0.5f));

    }

    IEnumerator PieceDelayed(GameObject piece, float time)
    {
        yield return new WaitForSeconds(time);
        piece.SetActive(true);

        GameControl.audioPlayer.orderShow.play();
    }

    #endregion

    #region PRODUCTS

    //retorna um tipo de peça aleatória (água, mineral, fertilizante) a partir das necessidades do nível
    public OrderPiece.orderType GetRandomType()
    {
        if (GameControl.mineralsOrder == 0 && GameControl.fertilizersOrder == 0 && GameControl.watersOrder == 0)
        {
            return OrderPiece.orderType.none;
        }

        int neededMinerals = GameControl.mineralsOrder - GameControl.mineralsCount;
        int neededFertilizers = GameControl.fertilizersOrder - GameControl.fertilizersCount;
        int neededWaters = GameControl.watersOrder - GameControl.watersCount;

        // One entry per missing unit, so types are drawn in proportion to need: 2 minerals and 1
        // water missing give a two-in-three chance of mineral.
        List<OrderPiece.orderType> list = new List<OrderPiece.orderType>();

        if (neededMinerals > 0)
        {
            for (int i = 1; i <= neededMinerals; i++)
            {
                list.Add(OrderPiece.orderType.mineral);
            }
        }

        if (neededFertilizers > 0)
        {
            for (int i = 1; i <= neededFertilizers; i++)
            {
                list.Add(OrderPiece.orderType.fertilizer);
            }
        }

        if (neededWaters > 0)
        {
            for (int i = 1; i <= neededWaters; i++)
            {
                list.Add(OrderPiece.orderType.water);
            }
        }

        // Every order met gives none, which stops CreatePiece from spawning.
        if (list.Count == 0)
        {
            return OrderPiece.orderType.none;
        }

        int randomType = Random.Range(0, list.Count);

        return list[randomType];

    }

    #endregion

    #region COLLECT PIECES

    //coleta todas as cartas no tabulero
    public void GetAllOrders()
    {
        if (currentPieces.Count > 0 && !GameControl.gameEnd)
        {
            moveCount = GameControl.Moves + GameControl.movesToApear;
            int count = currentPieces.Count;
            // Iterates a copy because GetOrder removes each piece from currentPieces, which would
            // break a foreach over the live list.
            List<OrderPiece> temp = new List<OrderPiece>();
            foreach (var piece in currentPieces)
            {
                temp.Add(piece);
            }
            foreach (var piece in temp)
            {
                // activeComment true takes the CommectDelayed path, with no score and no
                // multiplier change.
                GetOrder(piece, true);
            }
        }

    }

    //remove todos os carter que passam pela área especificada
    public void RemoveAllOrders(Board board)
    {
        if (currentPieces.Count > 0 && !GameControl.gameEnd)
        {
            // arrayRef[0] and [1] serve as the cell; a piece is hit at its anchor or at its second
            // cell, so for cell (4,4) anchors (4,4), vertical (3,4) and horizontal (4,3) match.
            BoardPosition posToRemove = new BoardPosition(board.arrayRef[0], board.arrayRef[1]);
            List<OrderPiece> temp = new List<OrderPiece>();
            foreach (var piece in currentPieces)
            {
                if (piece.position.x == posToRemove.x && piece.position.y == posToRemove.y)
                {
                    temp.Add(piece);
                }
                else if (piece.isVertical && (piece.position.x == posToRemove.x - 1 && piece.position.y == posToRemove.y))
                {
                    temp.Add(piece);
                }
                else if (!piece.isVertical && (piece.position.x == posToRemove.x && piece.position.y == posToRemove.y - 1))
                {
                    temp.Add(piece);
                }

            }
            foreach (var piece in temp)
            {
                RemoveOrder(piece);
            }
        }

    }

    //remove itens ao atingir um plano de produção
    public void RemoveOrder(OrderPiece piece)
    {
        // Unlike GetOrder, no counts, bonus or score change; the object lingers for the animation
        // but leaves the list at once.
        piece.PlayBackwards();
        Destroy(piece.gameObject, destroyPieceDelay); //apenas para efeito
        currentPieces.Remove(piece);
    }

    //coleta itens ao atingir um plano de produção
    public void GetOrder(OrderPiece piece, bool activeComment = false)
    {
        // Order counts rise only in order mode, bonus strength in either: mineral +1, fertilizer
        // +2, water +3.
        switch (piece.type)
        {
            case OrderPiece.orderType.mineral:
                if (GameControl.useOrders)
                {
                    GameControl.mineralsCount++;
                }
                GameControl.BonusStrength++;
                break;
            case OrderPiece.orderType.fertilizer:
                if (GameControl.useOrders)
                {
                    GameControl.fertilizersCount++;
                }
                GameControl.BonusStrength += 2;
                break;
            case OrderPiece.orderType.water:

                if (GameControl.useOrders)
                {
                    GameControl.watersCount++;
                }
                GameControl.BonusStrength += 3;
                break;
        }


        if (GameControl.useOrders)
        {
            if (GameControl.CollectAllOrders())
            {
                // Once all orders are met, bonus strength is lifted to at least
                // GameControl.Required; a larger value is kept.
                GameControl.BonusStrength = Mathf.Max(GameControl.Required, GameControl.BonusStrength);
            }
        }
        
        JMFUtils.gm.animScript.doCollectAnim(piece.gameObject.transform.position);

        if (activeComment)
		{
			// This path's product animation is what clears procesingOrders when it ends.
			CommectDelayed(piece.position, 0);
            piece.PlayBackwards();
            Destroy(piece.gameObject, destroyPieceDelay);
        }
		else
		{
            if (GameControl.useOrders)
            {
                // Adds (multiplier − 1) × plant score, then doubles: with plant score 100 the
                // chain gives +100, +300, +700 until a move change resets it.
                GameControl.Score += getsMultiplier * gm.plant.score - gm.plant.score;
                GameControl.FlyingScoreProducts(getsMultiplier, piece.gameObject.transform.position);
                getsMultiplier *= 2;
                FlyAndDestroy(piece);
            }
            else
            {
                GameControl.Score += getsMultiplier * gm.plant.score - gm.plant.score;
                GameControl.FlyingScoreProducts(getsMultiplier, piece.gameObject.transform.position);
                getsMultiplier *= 2;
                piece.PlayBackwards();
                Destroy(piece.gameObject, destroyPieceDelay); //apenas para efeito
            }
        }

		// Removed at once though the object may still animate, so the list holds only collectible
		// pieces.
		currentPieces.Remove(piece);

        GameControl.audioPlayer.orderGet.play();
    }

    public void FlyAndDestroy(OrderPiece piece) {
        StartCoroutine(FlyAndDestroyRoutine(piece));
    }

    /// <summary>
    /// Waits the take-off time, sends the piece toward the icon Orders registered for its type,
    /// scales it by flyingProductsScale, lifts its sorting order to 6 and destroys it
    /// flyingProductsDestroyTime later.
    /// </summary>
    IEnumerator FlyAndDestroyRoutine(OrderPiece piece) {
        yield return new WaitForSeconds(GameControl.flyingProductsTakeOffTime);
        piece.PlayBackwards();
        MoveAnim move = piece.gameObject.AddComponent<MoveAnim>();
                switch (piece.type)
        {
            case OrderPiece.orderType.mineral:
                move.Target = GameControl.mineralsTarget.transform.position;
                break;
            case OrderPiece.orderType.fertilizer:
                move.Target = GameControl.fertilizersTarget.transform.position;
                break;
            case OrderPiece.orderType.water:
                move.Target = GameControl.waterTarget.transform.position;
                break;
            default:
                break;
        }
        move.Reach = 0.95f;
        move.Speed = GameControl.flyingProductsSpeed;
        move.TargetScale = GameControl.flyingProductsScale * piece.gameObject.transform.localScale;
        piece.SetLayer(6);
        Destroy(piece.gameObject, GameControl.flyingProductsDestroyTime);
    }


    public void CommectDelayed(BoardPosition pos, float time)
    {
        StartCoroutine(CommectDelay(pos, time));
    }

    /// <summary>
    /// Starts the product animation at the piece's cell toward collectTarget, then clears
    /// procesingOrders after the animation's DestroyAfterAnimation.delay.
    /// </summary>
    IEnumerator CommectDelay(BoardPosition pos, float time)
    {

        yield return new WaitForSeconds(time);

        GameObject temp = JMFUtils.gm.animScript.doProductAnim(pos);

        MoveAnim move = temp.GetComponent<MoveAnim>();

        move.Target = collectTarget.transform.position;

        DestroyAfterAnimation destroy = temp.GetComponent<DestroyAfterAnimation>();

        yield return new WaitForSeconds(destroy.delay);
        GameControl.procesingOrders = false;

    }

    #endregion

}
