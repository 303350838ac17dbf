using UnityEngine;
using VerticalLayoutGroup = UnityEngine.UI.VerticalLayoutGroup;
using HorizontalLayoutGroup = UnityEngine.UI.HorizontalLayoutGroup;
using Graphic = UnityEngine.UI.Graphic;
using LayoutUtility = UnityEngine.UI.LayoutUtility;
using HorizontalOrVerticalLayoutGroup = UnityEngine.UI.HorizontalOrVerticalLayoutGroup;
using GridLayoutGroup = UnityEngine.UI.GridLayoutGroup;
using LayoutGroup = UnityEngine.UI.LayoutGroup;
using FlexibleGridLayout = UnityEngine.UI.FlexibleGridLayout;
using UIBehaviour = UnityEngine.EventSystems.UIBehaviour;

//Based on the FlexibleGridLayout and Layout Pro Assets: https://www.assetstore.unity3d.com/en/#!/content/11672 and https://www.assetstore.unity3d.com/en/#!/content/58078

[ExecuteInEditMode()]
[RequireComponent(typeof(GridLayoutGroup))]
public class LayoutGridCellStretch : UIBehaviour{

	//local components
	private GridLayoutGroup grid;
	private  RectTransform rectTransform;

	//CellProperties
	[SerializeField]
	private float minWidth;

	[SerializeField] 
	private int minColumns = 1;
	[SerializeField] 
	private int maxColumns = 3;

	//for storing grid size changes
	private float drawnWidth;

	protected override void Awake(){
		//grab the required components
		grid = GetComponent<GridLayoutGroup>();
		rectTransform = GetComponent<RectTransform>();

		base.Awake();
	}

	
	protected override void Start(){
		base.Start();

		//on initialize, draw the grid
		if (grid) {
			UpdateCellSize();	
		}
	}

	protected override void OnRectTransformDimensionsChange(){
		base.OnRectTransformDimensionsChange();

		//this may be called before Awake has run, thus grid is still empty. 
		if (grid) {
			UpdateCellSize();	
		}
		

	}



	/// <summary>
	/// Updates the size for each Cell based on the Settings.
	/// </summary>
	private void UpdateCellSize(){
		var rect = this.rectTransform.rect;
		var currentWidth = rect.width;



		//if the rect width is the same as the drawn width, we don't need to update anything AND this might be an endless update cycle.
		if (drawnWidth == currentWidth) {
			return;
		}

		
		drawnWidth = currentWidth;

	
		// An unset minimum width falls back to the grid's current cell width, at least 1, and is
		// kept from then on.
		if(minWidth < 1){
			minWidth = Mathf.Max(1, grid.cellSize.x);
		}


		//Get Properties for the Grid
		int gridpadding = grid.padding.horizontal;
		var gridSpacing = grid.spacing.x;

		float gridWithoutPadding = rect.width - gridpadding;
	
		//Get the 'target' width for the Grid
	
		float blockSize = Mathf.Max(1, minWidth) + gridSpacing;

		// Columns come from how many minimum-width blocks fit, clamped to the column limits, with
		// both limits raised to at least 1 so the division below never uses zero.
		int cols = Mathf.Clamp(Mathf.FloorToInt(gridWithoutPadding / blockSize), Mathf.Max(1, minColumns), Mathf.Max(1, maxColumns));

		//calculate the remaining cell size to fit within the cols given the rect size
		float cellSize = (gridWithoutPadding - gridSpacing * (cols-1)) / cols;

		//if the cell size is greater than zero, we can update the grids layout
		if (cellSize > 0) {
			grid.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
			grid.constraintCount = cols;

			//update the  cell size property
			var gridCellSize = grid.cellSize;
			gridCellSize.x = cellSize;
			grid.cellSize = gridCellSize;
			
		}
	}



}
