/*
 * Places a layout group's children on a circle of radius distance around its centre. Each child's
 * anchors and pivot are centred, and the first child sits at StartAngle. Every further child is
 * offset by (MaxAngle - MinAngle) / (childCount - 1) degrees. All the work is in CalculateRadial,
 * which runs on enable and on both layout input passes, so the two SetLayout methods are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class RadialLayout : LayoutGroup
{
	public float distance;

	[Range(0f, 360f)]
	public float MinAngle, MaxAngle, StartAngle;

	protected override void OnEnable() { base.OnEnable(); CalculateRadial(); }

    public override void SetLayoutHorizontal()  { }
    public override void SetLayoutVertical() { }

    public override void CalculateLayoutInputVertical() {
		CalculateRadial();
	}

	public override void CalculateLayoutInputHorizontal() {

		CalculateRadial();
	}

    void CalculateRadial() {
		// Clearing first releases children from earlier passes, so a removed child is no longer
		// driven.
		m_Tracker.Clear();
		if (transform.childCount == 0)
			return;

		// With MinAngle 0, MaxAngle 180 and three children, the step is 90, giving StartAngle, +90
		// and +180. With a single child the divisor is zero, but only StartAngle is used before
		// the step is added.
		float angleStep = (MaxAngle - MinAngle) / (transform.childCount - 1);
		float angle = StartAngle;
		for (int i = 0; i < transform.childCount; i++)
		{
			RectTransform child = (RectTransform)transform.GetChild(i);
			if (child == null)
				continue;

			// Adding the elements to the tracker stops the user from modifiying their positions via the editor.
			m_Tracker.Add(this, child,
            DrivenTransformProperties.Anchors | DrivenTransformProperties.AnchoredPosition | DrivenTransformProperties.Pivot);
            // 0 degrees points along +x, and larger angles turn counter-clockwise on the unit
            // circle before scaling by distance.
            Vector3 pos = new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad), 0);
			child.localPosition = pos * distance;
			child.anchorMax = child.anchorMin = child.pivot = new Vector2(0.5f, 0.5f);
			// When orient is set, the child is also rotated so that it follows its angle plus
			// orientOffset.
			if (orient)
			{
				child.localRotation = Quaternion.Euler(0, 0, angle + orientOffset);
			}
			angle += angleStep;
		}
	}

	public bool orient;
	public float orientOffset;
}
