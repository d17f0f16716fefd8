using UnityEngine;

/// AlphaFade
/// 
/// Fade the materials of this object and its children towards a target alpha -

public class AlphaFade : MonoBehaviour
{
	public float m_FadeSpeed = 1.0f;	// Alpha change per second
	
	private float m_Alpha = 1.0f;
	private float m_TargetAlpha = 1.0f;
	
	/// Set the alpha to fade towards (0 hidden, 1 shown)
	public void SetTargetAlpha(float alpha)
	{
		m_TargetAlpha = alpha;
	}
	
	void Update()
	{
		if (m_Alpha != m_TargetAlpha)
		{
			m_Alpha = Mathf.MoveTowards(m_Alpha, m_TargetAlpha, m_FadeSpeed * Time.deltaTime);
			foreach (Renderer r in GetComponentsInChildren<Renderer>())
			{
				foreach (Material m in r.materials)
				{
					Color c = m.color;
					c.a = m_Alpha;
					m.color = c;
				}
			}
		}
	}
}
