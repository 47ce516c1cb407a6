/*
 * Lays out the upgrades of one type as a tree: rows stacked downward, up to three nodes spread
 * across each row, and lines from each upgrade to the upgrades in its dependenciaDe list. Awake
 * keeps the upgrades whose tipo matches, groups them by rowPosition, records the highest row and
 * draws. AddButtons places the nodes and stores each position by upgrade id, and Addlines reads
 * those positions, so lines are always drawn after the nodes. RefreshDisplay clears both panels
 * before it redraws.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradesLV : MonoBehaviour
{
    public MenuAudioManager menuAudioManager;

    public ToastManager toastManager;

    public GameObject linePrefab;
    public Transform upgradeContentPanel;
    public Transform lineContentPanel;
    public SimpleObjectPool buttonObjectPool;
    public Upgrade.UpgradeType tipo;

    /// <summary>
    /// Vertical spacing between rows and the extra drop of the first row, in panel units.
    /// </summary>
    public float distanceBetweenCells = 600.0f;
    public float offsetCells = 200.0f;

    private List<Upgrade> listaUpgrades;
    /// <summary>
    /// Row index mapped to that row's upgrades; they are sorted by column only when drawn.
    /// </summary>
    private Dictionary<int, List<Upgrade>> upgradeRowList;
    private Dictionary<int, Vector2> upgradePositionsList;
    private int maxRows;

    private void Awake()
    {
        upgradeRowList = new Dictionary<int, List<Upgrade>>();
        maxRows = 0;
        listaUpgrades = new List<Upgrade>();

        // Ordenamos las mejoras.
        foreach (Upgrade upgrade in UpgradeEngine.Instance.upgrades)
        {
            if (upgrade.tipo == tipo)
            {
                listaUpgrades.Add(upgrade);
                if (upgrade.rowPosition > maxRows)
                {
                    maxRows = upgrade.rowPosition;
                }

                if (!upgradeRowList.ContainsKey(upgrade.rowPosition))
                {
                    List<Upgrade> row = new List<Upgrade>();
                    row.Add(upgrade);
                    upgradeRowList.Add(upgrade.rowPosition, row);
                }
                else
                {
                    List<Upgrade> row;
                    upgradeRowList.TryGetValue(upgrade.rowPosition, out row);
                    row.Add(upgrade);
                }
            }
        }
        // Drawing happens here so the tree is built as soon as the object wakes.
        RefreshDisplay();
    }

    public void RefreshDisplay()
    {
        if (upgradeRowList != null)
        {
            RemoveButtons();
            AddButtons();
        }
    }

    private void RemoveButtons()
    {
        for (int i = 0; i < upgradeContentPanel.transform.childCount; i++)
        {
            GameObject oldButton = upgradeContentPanel.transform.GetChild(i).gameObject;
            // Destroy is deferred, so indices stay valid while both panels are cleared.
            DestroyObject(oldButton);
        }
        for (int i = 0; i < lineContentPanel.transform.childCount; i++)
        {
            GameObject oldButton = lineContentPanel.transform.GetChild(i).gameObject;
            DestroyObject(oldButton);
        }
    }

    private void AddButtons()
    {

        // Rebuilt on every draw so positions from an earlier layout are dropped.
        upgradePositionsList = new Dictionary<int, Vector2>();

        float panelWidth = upgradeContentPanel.GetComponent<RectTransform>().sizeDelta.x;

        // Every row number from 0 to maxRows is visited, so each row in that range must hold at
        // least one upgrade of this type.
        for (int i = 0; i <= maxRows; i++)
        {
            List<Upgrade> row;
            upgradeRowList.TryGetValue(i, out row);

            row.Sort(delegate (Upgrade x, Upgrade y) { return x.columnPosition.CompareTo(y.columnPosition); });

            // Rows with one to three upgrades are placed; any other count places nothing. With
            // panelWidth 900 and the defaults, row 2 sits at y = -600*2 - 200 = -1400, two nodes
            // at x -225 and 225, and three at -300, 0 and 300.
            switch (row.Count)
            {
                case 1:
                    PonerNuevoUpgrade(0,-distanceBetweenCells * i - offsetCells, row[0]);
                    break;
                case 2:
                    PonerNuevoUpgrade(-panelWidth / 4, -distanceBetweenCells * i - offsetCells, row[0]);
                    PonerNuevoUpgrade(panelWidth / 4, -distanceBetweenCells * i - offsetCells, row[1]);
                    break;
                case 3:
                    PonerNuevoUpgrade(-panelWidth / 3, -distanceBetweenCells * i - offsetCells, row[0]);
                    PonerNuevoUpgrade(0, -distanceBetweenCells * i - offsetCells, row[1]);
                    PonerNuevoUpgrade(panelWidth / 3, -distanceBetweenCells * i - offsetCells, row[2]);
                    break;
                default:
                    break;
            }
        }
        Addlines();
    }

    private void Addlines()
    {
        foreach (Upgrade lineUpgrade in listaUpgrades)
        {
            Vector2 startPoint;
            Vector2 endPoint;
            // Each line runs from this upgrade's node toward each node it depends on, and takes
            // this upgrade's locked state.
            upgradePositionsList.TryGetValue(lineUpgrade.id, out startPoint);
            foreach (int depend in lineUpgrade.dependenciaDe)
            {
                upgradePositionsList.TryGetValue(depend, out endPoint);
                DrawLine(endPoint, startPoint, lineUpgrade.isLocked);
            }
        }
    }

    private void PonerNuevoUpgrade(float x, float y, Upgrade upgrade)
    {
        // Dictionary.Add throws on a repeated key, so upgrade ids must be unique within one type.
        upgradePositionsList.Add(upgrade.id, new Vector2(x, y));
        GameObject newButton = buttonObjectPool.GetObject();
        newButton.transform.SetParent(upgradeContentPanel, false);
        RectTransform rt = newButton.transform as RectTransform;
        // The row is parented with false first, so anchoredPosition is relative to the content
        // panel.
        rt.anchoredPosition = new Vector2(x, y);

        UpgradeAdapter buttonUpgradeAdapter = newButton.GetComponent<UpgradeAdapter>();
        buttonUpgradeAdapter.toastManager = toastManager;
        buttonUpgradeAdapter.menuAudioManager = menuAudioManager;
        buttonUpgradeAdapter.SetContent(upgrade);
    }

    private void DrawLine(Vector2 pointB, Vector2 pointA, bool isLocked)
    {
        // Nueva linea.
        GameObject linea = Object.Instantiate(linePrefab, lineContentPanel.transform);

        // Tamaño de la linea.
        RectTransform rect = linea.GetComponent<RectTransform>();

        // Calculo de la distancia entre los pivotes para calcular el angulo // pointB-pointA
        Vector2 direction = pointB - pointA;

        // tamaño de la linea
        float lineWidth = 50;

        // The line is as long as the distance between the nodes, and the left-middle pivot makes
        // it start at pointA. For example, pointA (0,-800) and pointB (0,-200) give direction
        // (0,600), length 600 and angle 90°, so the line rises from the lower node to the upper
        // one.
        rect.sizeDelta = new Vector2(direction.magnitude, lineWidth);
        rect.pivot = new Vector2(0.0f, 0.5f);

        rect.anchoredPosition = pointA;

        // giro de la linea
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        rect.localRotation = Quaternion.Euler(0, 0, angle);

        LineUpgradeAdapter lineUpgradeAdapter = linea.GetComponent<LineUpgradeAdapter>();
        lineUpgradeAdapter.SetLocked(isLocked);
    }
}
