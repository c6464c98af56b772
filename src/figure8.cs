// Move game object in a figure 8 path

using UnityEngine;


/// <summary>
/// Each frame, x follows the sine of a growing phase scaled by m_XScale and y follows its cosine
/// scaled by m_YScale, which traces an ellipse around the pivot. With movingStraight set, each full
/// 2π turn flips m_Invert, which raises the centre by 2·m_YScale and mirrors the y term, so
/// alternate loops stack into a vertical eight touching at pivot.y + m_YScale.
/// </summary>
[System.Serializable]
public class figure8 : MonoBehaviour
{
	public float m_Speed = 1;		//	Speed
	public float m_XScale = 1;		//	X Scale
	public float m_YScale = 1;		//	Y Scale
	public float offsetX;
	public float offsetY;
	/// <summary>
	/// The link flags choose the starting phase in Start, and in OnDrawGizmos they set offsetX or
	/// offsetY to plus or minus the matching scale.
	/// </summary>
	public bool linkOffsetScalePositiveX;
	public bool linkOffsetScaleNegativeX;
	public bool linkOffsetScalePositiveY;
	public bool linkOffsetScaleNegativeY;
	public bool movingStraight;
	private float m_Phase;			//	Phase
	private Vector3 m_Pivot;		//	Pivot point
	private Vector3 m_PivotOffset;	//	Pivot offset
	private bool m_Invert;			//	Invert
	private float m_2PI = 6.2831855f;	//	2 PI
	private Vector3 originalPosition;
	private bool running;
	
	//----------------------------------------------------------
	//	Called before Update()
	//----------------------------------------------------------
	virtual public void Start ()
	{
		m_Pivot = this.transform.position;				//	Set pivot to start position
		originalPosition = this.transform.position;
		running = true;
		// Each starting phase cancels its linked offset so the object begins at its placed spot.
		// For example, with PositiveX, sin(4.71) ≈ -1 gives -m_XScale, and offsetX = +m_XScale
		// brings x back to the pivot. NegativeY falls to 0, where cos = 1 meets offsetY =
		// -m_YScale.
		if(linkOffsetScalePositiveX)
			m_Phase = 4.71f;
		else if(linkOffsetScaleNegativeX)
			m_Phase = 1.57f;
		else if(linkOffsetScalePositiveY)
			m_Phase = 3.14f;
		else
			m_Phase = 0f;
	}
	
	
	//----------------------------------------------------------
	//	Update is called once per frame
	//----------------------------------------------------------
	virtual public void Update ()
	{
		// This is recomputed every frame, so scale changes made while running take effect at once.
		m_PivotOffset = Vector3.up * 2.0f * m_YScale;	//	Calculate pivot offset
		// The phase is in radians and m_Speed is radians per second, so with m_Speed = 1 one loop
		// takes about 6.28 s.
		m_Phase += (m_Speed * Time.deltaTime);			//	Update phase
		if (movingStraight)
		{
			// Without movingStraight, the phase is never wrapped and m_Invert stays false, giving
			// a single repeating ellipse.
			if (m_Phase > m_2PI)		//	If at the end of a 2Pi cycle...
			{
				m_Invert = !m_Invert;		//	...invert!
				m_Phase -= m_2PI;			//	Loop to start of 2PI cycle
			}
			// This only triggers when m_Speed is negative.
			if (m_Phase < 0.0f)			//	If phase is negative...
				m_Phase +=  m_2PI;			//	...force it back to sane positive value!
		}
		// The position is rebuilt from the pivot each frame, so the sine and cosine terms never
		// accumulate.
		this.transform.position = m_Pivot + (m_Invert ? m_PivotOffset : Vector3.zero);	//	Set base position
		Vector3 position = this.transform.position;
		position.x = this.transform.position.x + ((Mathf.Sin(m_Phase) * (1.0f * m_XScale)) + offsetX);
		this.transform.position = position;
		position = this.transform.position;
		position.y = this.transform.position.y + ((Mathf.Cos(m_Phase) * (m_Invert ? -1.0f : 1.0f) * m_YScale) + offsetY);
		this.transform.position = position;
	}
	
	virtual public void OnDrawGizmos()
	{
		if(linkOffsetScalePositiveX)
			offsetX = m_XScale;
		else if(linkOffsetScaleNegativeX)
			offsetX = m_XScale*-1;
		else
			offsetX = 0;
		
		if(linkOffsetScalePositiveY)
			offsetY = m_YScale;
		else if(linkOffsetScaleNegativeY)
			offsetY = m_YScale*-1;
		else
			offsetY = 0;
		
		// The running flag is set only in Start. During play, the guide cross stays fixed on
		// originalPosition; in edit mode, it follows the current position.
		if(running)
		{
			Gizmos.DrawLine(new Vector3(originalPosition.x + offsetX,originalPosition.y + m_YScale + offsetY,originalPosition.z), new Vector3(originalPosition.x + offsetX, originalPosition.y + offsetY, originalPosition.z));
			Gizmos.DrawLine(new Vector3(originalPosition.x + offsetX, originalPosition.y - m_YScale + offsetY, originalPosition.z), new Vector3(originalPosition.x + offsetX, originalPosition.y + offsetY, originalPosition.z));
			Gizmos.DrawLine(new Vector3(originalPosition.x + m_XScale + offsetX, originalPosition.y + offsetY, originalPosition.z), new Vector3(originalPosition.x + offsetX, originalPosition.y + offsetY, originalPosition.z));
			Gizmos.DrawLine(new Vector3(originalPosition.x - m_XScale + offsetX, originalPosition.y + offsetY, originalPosition.z), new Vector3(originalPosition.x + offsetX, originalPosition.y + offsetY, originalPosition.z));
		}
		else
		{
			Gizmos.DrawLine(new Vector3(transform.position.x + offsetX,transform.position.y + m_YScale + offsetY,transform.position.z), new Vector3(transform.position.x + offsetX, transform.position.y + offsetY, transform.position.z));
			Gizmos.DrawLine(new Vector3(transform.position.x + offsetX, transform.position.y - m_YScale + offsetY, transform.position.z), new Vector3(transform.position.x + offsetX, transform.position.y + offsetY, transform.position.z));
			Gizmos.DrawLine(new Vector3(transform.position.x + m_XScale + offsetX, transform.position.y + offsetY, transform.position.z), new Vector3(transform.position.x + offsetX, transform.position.y + offsetY, transform.position.z));
			Gizmos.DrawLine(new Vector3(transform.position.x - m_XScale + offsetX, transform.position.y + offsetY, transform.position.z), new Vector3(transform.position.x + offsetX, transform.position.y + offsetY, transform.position.z));
		}
	}
	
	virtual public void Main()
	{
	}
}
