/*
 * Draws a line chart of every species' historical high scores inside this panel's rect, next to a
 * species selection list. Show destroys the segments from the previous call and fills the list. It
 * then scans all scores to find the score range and the generation span, and derives pixel steps
 * per generation and per score from them. Last it draws a blue zero line and one randomly colored
 * polyline per species, each segment a stretched, rotated copy of linePrefab kept in lines. Start
 * must run before Show, because Show uses the scroll view that Start looks up.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class SpeciesStatsPanel : MonoBehaviour
{
    /// <summary>
    /// Score bounds found by Show; both start at 0, so the plotted range always contains zero.
    /// </summary>
    protected float minScore;
    protected float maxScore;
    /// <summary>
    /// Pixels per generation (x) and per score point (y), set by Show and used by both drawing
    /// methods.
    /// </summary>
    protected float xInc;
    protected float yInc;
    /// <summary>
    /// Left margin in pixels: a quarter of the panel width plus 10, so curves start right of that
    /// strip.
    /// </summary>
    protected int xOffset;
    /// <summary>
    /// Right end of the x axis in generations: the current generation in REAL_TIME, or the largest
    /// speciesAge (at least 1) in RELATIVE_TIME.
    /// </summary>
    protected int maxGeneration;

    public GameObject linePrefab;
    public GameObject speciesObjectListSelect;

    protected SpeciesListSelectScrollView speciesListSelectScrollView;
    protected RectTransform rectTransform;

    /// <summary>
    /// Chooses how ages are placed on the x axis; defaults to REAL_TIME and nothing in this class
    /// changes it.
    /// </summary>
    protected string timelineRenderMode = SpeciesStatsPanelTimelineRenderMode.REAL_TIME;

    public Button closeButton;

    /// <summary>
    /// Segments created by the drawing methods, owned by this panel and destroyed at the start of
    /// the next Show.
    /// </summary>
    protected List<UnityEngine.GameObject> lines = new List<UnityEngine.GameObject>();

    public class SpeciesStatsPanelTimelineRenderMode
    {
        public const string REAL_TIME = "REAL_TIME";
        public const string RELATIVE_TIME = "RELATIVE_TIME";
    }

    // Start is called before the first frame update
    void Start()
    {
        closeButton.onClick.AddListener(CloseButtonClickEvent);

        // Show reads this reference, so calling Show before Start would hit a null field.
        speciesListSelectScrollView = speciesObjectListSelect.GetComponent<SpeciesListSelectScrollView>();
        speciesListSelectScrollView.onSelectSpeciesObject.AddListener(SpeciesObjectSelectEvent);
    }

    private void CloseButtonClickEvent()
    {
        gameObject.SetActive(false);
    }

    private void SpeciesObjectSelectEvent(SpeciesObject speciesObject)
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Show()
    {
        // Each segment is hidden before Destroy, which only takes effect later in the frame, so
        // the old chart and the new one are never visible together.
        foreach (var line in lines)
        {
            if(line != null)
            {
                line.gameObject.SetActive(false);
                Destroy(line);
            }
        }
        lines.Clear();

        speciesListSelectScrollView.Setup(GameManager.instance.speciesManager.species.Values.ToList());

        rectTransform = transform as RectTransform;
        maxGeneration = GameManager.instance.fitnessManager.currentGeneration;
        // In RELATIVE_TIME the span is rebuilt from species ages in the loop below, starting from
        // 1.
        if (timelineRenderMode == SpeciesStatsPanelTimelineRenderMode.RELATIVE_TIME)
        {
            maxGeneration = 1;
        }
        maxScore = 0;
        minScore = 0;

        var speciesObjects = GameManager.instance.speciesManager.species;

        foreach (var speciesObject in speciesObjects.Values)
        {
            foreach (var score in speciesObject.historicalHighScores.Values)
            {
                // A score above maxScore is at least 0, so it can't also be below minScore; that
                // is why an else branch is enough.
                if(maxScore < score)
                {
                    maxScore = score;
                } 
                else if(minScore > score)
                {
                    minScore = score;
                }
            }

            if(timelineRenderMode == SpeciesStatsPanelTimelineRenderMode.RELATIVE_TIME)
            {
                if(speciesObject.speciesAge > maxGeneration)
                {
                    maxGeneration = speciesObject.speciesAge;
                }
            }
        }

        float yRange = maxScore - minScore;
        
        // A generation and a score range of 0 are drawn as 1, so the steps stay finite.
        xInc = (rectTransform.rect.width - 50) * 0.75f / Mathf.Max(maxGeneration, 1);
        yInc = (rectTransform.rect.height - 50) / Mathf.Max(yRange, 1);
        xOffset = (int)Mathf.Round(rectTransform.rect.width * 0.25f) + 10;

        // Drawn first, so the species curves are later siblings and render over it.
        DrawZeroLine();

        foreach (var speciesObject in speciesObjects.Values)
        {
            DrawSpeciesLines(speciesObject);
        }
    }

    private void DrawSpeciesLines(SpeciesObject speciesObject)
    {
        Vector2 pos1, pos2;
        pos2 = new Vector2(0, 0);
        GameObject lineObj = null;
        bool hasStarted = false;

        // One random color per species on each Show, so colors change every time the chart is
        // rebuilt; each channel ends up in 0..1.
        Color randomColor = new Color(UnityEngine.Random.Range(0f, 255f) / 255f, UnityEngine.Random.Range(0f, 255f) / 255f, UnityEngine.Random.Range(0f, 255f) / 255f);

        // Points are joined in the order the keys are enumerated; a species with only one score
        // draws nothing, because a segment needs a previous point.
        foreach (var age in speciesObject.historicalHighScores.Keys)
        {
            float score = speciesObject.historicalHighScores[age];
            int renderAge = age;

            if(timelineRenderMode == SpeciesStatsPanelTimelineRenderMode.REAL_TIME)
            {
                // REAL_TIME shifts ages by startAge so each curve begins at the generation where
                // its species started; RELATIVE_TIME lines all species up at x = xOffset.
                renderAge = age + speciesObject.startAge;
            }

            // y is measured from minScore, so the lowest score sits at y = 0 and each score point
            // adds yInc.
            pos1 = new Vector2(xInc * renderAge + xOffset, yInc * (score - minScore));

            if (hasStarted)
            {
                // The segment spans the previous point pos2 and the current point pos1.
                lineObj = GameObject.Instantiate(linePrefab, pos2, Quaternion.identity);
                
                lineObj.transform.SetParent(this.transform);

                Vector3 diff = pos2 - pos1;

                RectTransform rectTransform = lineObj.GetComponent<RectTransform>();
                var image = lineObj.GetComponent<Image>();
                image.color = randomColor;
                // The length is divided by the canvas scale factor because sizeDelta is in canvas
                // units, while the points are world positions.
                rectTransform.sizeDelta = new Vector2(diff.magnitude / image.canvas.scaleFactor, 2.25f);
                // A left-middle pivot placed at pos1 and rotated by the angle of pos2 - pos1 makes
                // the bar start at pos1 and reach pos2.
                rectTransform.pivot = new Vector2(0, 0.5f);
                float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
                rectTransform.SetPositionAndRotation(pos1, Quaternion.Euler(0, 0, angle));
                lines.Add(lineObj);
            }
            // The current point becomes the start of the next segment.
            pos2 = pos1;
            hasStarted = true;
        }
    }

    private void DrawZeroLine()
    {
        GameObject lineObj = null;
        // A horizontal line at score 0, raised yInc * -minScore above y = 0, running from xOffset
        // to the end of the generation span.
        Vector2 pos1 = new Vector2(xInc * 0 + xOffset, yInc * (0 - minScore));
        Vector2 pos2 = new Vector2(xInc * maxGeneration + xOffset, yInc * (0 - minScore));

        lineObj = GameObject.Instantiate(linePrefab, pos2, Quaternion.identity);

        lineObj.transform.SetParent(this.transform);

        Vector3 diff = pos2 - pos1;

        RectTransform rectTransform = lineObj.GetComponent<RectTransform>();
        var image = lineObj.GetComponent<Image>();

        image.color = Color.blue;
        rectTransform.sizeDelta = new Vector2(diff.magnitude / image.canvas.scaleFactor, 2.25f);
        rectTransform.pivot = new Vector2(0, 0.5f);
        float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        rectTransform.SetPositionAndRotation(pos1, Quaternion.Euler(0, 0, angle));
        lines.Add(lineObj);
    }
}
