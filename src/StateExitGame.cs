/*
 * Shows the end-of-round result. On entry it stores a new high score, fills in the score texts,
 * brings the garage back and plays a sound. After a fixed delay it returns to the InGarage state,
 * and End hides the result texts.
 */
using UnityEngine;

public class StateExitGame : StateGameFlow 
{
	public GameObject m_Garage;
	public GameObject m_ResultText;
	public GameObject m_ScoreText;
	public TextMesh m_HighScoreText;
	public AudioClip m_SfxGameOver;
	
	private float m_Timer;
	
	void Awake()
	{
		m_ID = (int)GameFlow.State.ExitGame;
	}
	
	public override void Begin(int prevState)
	{
		MeteorGame m = MeteorGame.Singleton();
		int score = m.GetScore();
		// Strictly greater, so matching the high score leaves it unchanged.
		if (score > m.highScore)
		{	// Set new high score
			m.highScore = score;
		}
		if (m_ResultText)
		{
			m_ResultText.GetComponent<TextMesh>().text = score.ToString();
			m_ResultText.SetActiveRecursively(true);
		}
		if (m_HighScoreText)
		{
			m_HighScoreText.text = m.highScore.ToString();
		}
		if (m_Garage)
		{
			m_Garage.animation.Play("GarageAppear");
			m_Garage.GetComponent<AlphaFade>().SetTargetAlpha(1.0f);
		}
		
		if (m_SfxGameOver)
		{
			AudioSource.PlayClipAtPoint(m_SfxGameOver, Camera.main.transform.position, 0.7f);
		}
		
		// Counted down with scaled frame time, so the countdown stops while GameFlow has the time
		// scale at zero.
		m_Timer = 5.5f;
	}
	
	// Update the state
	public override int UpdateState()
	{
		m_Timer -= Time.deltaTime;
		
		if (m_Timer <= 0.0f)
		{
			// Go back to garage!
			return (int)GameFlow.State.InGarage;
		}
		return base.UpdateState();
	}
	
	public override void End(int nextState)
	{
		if (m_ResultText)
		{
			m_ResultText.SetActiveRecursively(false);
		}
		if (m_ScoreText)
		{
			m_ScoreText.active = false;
		}
	}
}
