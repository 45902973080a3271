/*
 * Holds sample Inspector fields and three Odin Inspector buttons, usable only in play mode, that
 * exercise helper code: a string extension, weighted random tier picks and the GameController
 * camera shake. Start also wires the first demo to a DebugButton's click when one exists.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sirenix.OdinInspector;

[DisallowMultipleComponent]
public class Demo : MonoBehaviour
{
	#region Serialized Variables
	[SerializeField]
	private bool _testBool;

	[SerializeField]
	private int _testInt;

	[SerializeField]
	private float _testFloat;

	[SerializeField]
	private string _testString;

	[SerializeField]
	private Vector2 _testVector2;

	[SerializeField]
	private Vector3 _testVector3;

	[SerializeField]
	private GameObject _testGameObject;

	[SerializeField]
	private GameObject _testPrefab;

	[SerializeField]
	private Transform _testTransform;

	[SerializeField]
	private RectTransform _testRectTransform;

	[SerializeField]
	private Image _testImage;

	[SerializeField]
	private Button _testButton;

	[SerializeField]
	private ScrollRect _testScrollRect;

	[SerializeField]
	private Scrollbar _testScrollbar;

	[SerializeField]
	private Slider _testSlider;

	[SerializeField]
	private TextMeshProUGUI _testTextMeshProUGUI;
	#endregion

	private void Awake()
	{
		
	}

	private void Start()
	{
		DebugButton debugButton = FindObjectOfType<DebugButton>();

		// Without a DebugButton in the scene no listener is added, and the method stays reachable
		// only from its Inspector button.
		if (debugButton)
		{
			debugButton.ButtonHandle.onClick.AddListener(FirstDemoMethod);
		}
	}

	private void Update()
	{
		
	}

	[DisableInEditorMode]
	[Button("First Demo Method")]
	public void FirstDemoMethod()
	{
		string test = "demoooo";

		test = test.RemoveEverythingAfterFirst("o");

		Debug.Log(test);
	}

	[DisableInEditorMode]
	[Button("Second Demo Method")]
	public void SecondDemoMethod()
	{
		// The three weights add up to 1.0. Each of the 100 draws that returns 0, 1 or 2 is logged
		// as a tier, and any other value logs nothing.
		float[] testChance = { 0.58f, 0.36f, 0.06f };

		for (int i = 0; i < 100; i++)
		{
			int enemyTier = RandomExtension.FitnessProportionateSelection(testChance);

			if (enemyTier == 0)
			{
				Debug.Log("Weak Enemy");
			}
			else if (enemyTier == 1)
			{
				Debug.Log("Medium Enemy");
			}
			else if (enemyTier == 2)
			{
				Debug.Log("Hard Enemy");
			}
		}
	}

	[DisableInEditorMode]
	[Button("Third Demo Method")]
	public void ThirdDemoMethod()
	{
		float duration = 0.3f;
		float strength = 0.25f;
		int vibrato = 15;
		float randomness = 90f;
		// ShakeCamera ignores this call while an earlier shake is still running.
		GameController.Instance.ShakeCamera(duration, strength, vibrato, randomness);
	}
}
