using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A snake: the head, the body parts laid along its path, and its score, which is its length.
/// </summary>
public abstract class Player : GameObj
{
    public const int ScorePerPart = 10;      // one body part behind the head for each 10 of score
    public const float PartSpacing = 0.5f;   // path distance between neighbouring parts
    public const float NormalSpeed = 10f;
    public const float BoostSpeed = 20f;
    public const float BoostSeconds = 1f;    // a boost ends by itself after this
    public const float BoosterSeconds = 30f; // ghost and double-grow boosters
    const float BoynuzSeconds = 0.3f;
    const float BoynuzGrowth = 0.25f;        // the head swells by a quarter at the animation's start

    public int playerID;
    public string name;
    public Text nameTxt;
    public BodyPart head;
    public List<GameObj> bodyParts = new List<GameObj>();
    public int score;
    public int maxScore;
    public float bodySize = 1;
    public float speedScale = NormalSpeed;
    public bool isDead;
    public bool isOnAttack;
    public EnemyAIState aistate;
    public float TargetForward;
    public Vector3 previousPosition;
    public BodyPath currentPath;
    public bool isUsingGhostBooster;
    public bool isUsingDoubleGrowBooster;

    protected Vector3 _direction = Vector3.up;
    protected Vector3 tempDirection;
    float boostTime, ghostBoosterTime, growBoosterTime, boynuzTime;

    public Vector3 direction
    {
        get { return _direction; }
        set { _direction = value; }
    }

    /// <summary>
    /// The head's position on the field.
    /// </summary>
    public new Vector2 Position
    {
        get { return head.Position; }
    }

    /// <summary>
    /// Body size (the scale of the head and of every part) for a score.
    /// </summary>
    public static float SizeForScore(int score)
    {
        return 1 + score / 500f;
    }

    public virtual bool IsPlayer()
    {
        return false;
    }

    public virtual void MyStart()
    {
        isDead = false;
        bodySize = 1;
    }

    public abstract void MyUpdate();

    /// <summary>
    /// Puts the head at position with a score of length and lays the body straight behind it.
    /// </summary>
    public void MyStart(Vector2 position, int length)
    {
        score = length;
        maxScore = Mathf.Max(maxScore, length);
        head.Position = position;
        bodyParts = new List<GameObj> { head };
        currentPath = new BodyPath();
        currentPath.addPointToHead(head.Position - _direction * PartSpacing * (length / ScorePerPart));
        currentPath.addPointToHead(head.Position);
        AddPartsForScore();
        UpdateSize();
    }

    public void CommonUpdate()
    {
        if (boostTime > 0 && (boostTime -= Time.deltaTime) <= 0)
            EndFireJoystick();
        if (isUsingGhostBooster && (ghostBoosterTime -= Time.deltaTime) <= 0)
            isUsingGhostBooster = false;
        if (isUsingDoubleGrowBooster && (growBoosterTime -= Time.deltaTime) <= 0)
            isUsingDoubleGrowBooster = false;
        if (IsPlayer())
        {
            GUiManager gui = GameManager.instance.guiManager;
            gui.ghostBoosterTimeImage.fillAmount = isUsingGhostBooster ? ghostBoosterTime / BoosterSeconds : 0;
            gui.growBoosterTimeImage.fillAmount = isUsingDoubleGrowBooster ? growBoosterTime / BoosterSeconds : 0;
        }
        boynuzTime = Mathf.Max(0, boynuzTime - Time.deltaTime);
        head.Transform.localScale = Vector3.one * head.Scale * (1 + BoynuzGrowth * boynuzTime / BoynuzSeconds);
    }

    public void setPlayerDirection(Vector3 wanted)
    {
        tempDirection = wanted;
    }

    /// <summary>
    /// Lays each part on the path, PartSpacing behind the one before it, and moves its collision entries along.
    /// </summary>
    public void RepositionBodyParts()
    {
        for (int i = 1; i < bodyParts.Count; i++)
            CollisionSystem.instance.RemoveBodyPart(playerID, bodyParts[i].Position);
        Vector3[] places = currentPath.PlacesBehindHead(bodyParts.Count - 1, PartSpacing);
        for (int i = 1; i < bodyParts.Count; i++)
        {
            GameObj part = bodyParts[i];
            part.SetForwardAgle(places[i - 1], bodyParts[i - 1].Position, IsPlayer());
            part.Position = places[i - 1];
            CollisionSystem.instance.AddBodyPart(playerID, part.Scale, i, part.Position);
        }
    }

    public void StartFireJoystick()
    {
        speedScale = BoostSpeed;
        boostTime = BoostSeconds;
    }

    public void EndFireJoystick()
    {
        speedScale = NormalSpeed;
        boostTime = 0;
    }

    public void Loose(int index)
    {
        Loose(index, false);
    }

    /// <summary>
    /// Cut at part index: the parts from there to the tail stay where they are as food. A cut at the
    /// head or the part behind it kills the snake: its head goes and all its body becomes food.
    /// </summary>
    public void Loose(int index, bool byPlayer)
    {
        int first = Mathf.Max(index, 1);
        for (int i = bodyParts.Count - 1; i >= first; i--)
        {
            CollisionSystem.instance.RemoveBodyPart(playerID, bodyParts[i].Position);
            CollisionSystem.instance.AddDeadBody(bodyParts[i]);
            bodyParts.RemoveAt(i);
            if (index > 1)
                score -= ScorePerPart;
        }
        if (index <= 1)
        {
            isDead = true;
            head.Scale = 0;
            CollisionSystem.instance.ClearPlayer(playerID);
            if (byPlayer)
                XpManager.instance.eatenEnemyCount++;
            return;
        }
        score = Mathf.Max(score, 0);
        UpdateSize();
    }

    public void Earn(int amount)
    {
        if (isDead)
            return;
        score += isUsingDoubleGrowBooster ? amount * 2 : amount;
        maxScore = Mathf.Max(maxScore, score);
        AddPartsForScore();
        UpdateSize();
    }

    /// <summary>
    /// Swells the head for a moment; a new call starts it over.
    /// </summary>
    public void PlayBoynuzAnimation()
    {
        boynuzTime = BoynuzSeconds;
    }

    public void UseGhostBooster()
    {
        isUsingGhostBooster = true;
        ghostBoosterTime = BoosterSeconds;
        AnalyticLogManager.GhostBoosterUse();
    }

    public void UseDoubleGrowBooster()
    {
        isUsingDoubleGrowBooster = true;
        growBoosterTime = BoosterSeconds;
        AnalyticLogManager.GrowBoosterUse();
    }

    // Adds tail parts, each behind the last, until there is one behind the head for each full
    // ScorePerPart of score.
    void AddPartsForScore()
    {
        while (bodyParts.Count - 1 < score / ScorePerPart)
        {
            Vector3 at = bodyParts[bodyParts.Count - 1].Position - _direction * PartSpacing;
            GameObject go = Object.Instantiate(GameManager.instance.aiPrefab, at, Quaternion.identity);
            BodyPart part = new BodyPart();
            part.Sprite = go.GetComponent<SpriteRenderer>();
            part.Transform = go.transform;
            part.Position = at;
            part.partIndex = bodyParts.Count;
            bodyParts.Add(part);
            CollisionSystem.instance.AddBodyPart(playerID, bodySize, part.partIndex, at);
        }
    }

    void UpdateSize()
    {
        bodySize = SizeForScore(score);
        foreach (GameObj part in bodyParts)
            part.Scale = bodySize;
        if (IsPlayer())
        {
            GameManager.instance.guiManager.scoreInGameTxt.text = score.ToString();
            GameManager.instance.guiManager.maxScoreInGameTxt.text = maxScore.ToString();
        }
    }
}
