/*
 * Plays texture flipbook animations on this object's renderer. Awake indexes the inspector's
 * actions by name, and setActiveAction starts one and records its start time. Update then works
 * out the frame from elapsed time on every frame, looping or ending the action after its last
 * frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FlipbookAnimation : MonoBehaviour {

	[Serializable]
	public class Action
	{
		public String name;
		public bool loop;
		public List<Texture> frames;
		public int framesPerSecond = 10;
	}

	public List<Action> actions;
	Action m_activeAction;
	float m_actionStartTime;
	
	int m_currentFrame;

	Dictionary<String,Action> m_actionsByName = new Dictionary<string, Action>();

	void Awake () {
		foreach (var a in actions)
		{
			// Dictionary.Add throws on a repeated key, so action names must be unique.
			m_actionsByName.Add(a.name, a);
		}
	}
	
	// Use this for initialization
	void Start () {
	



	}
	
	// Update is called once per frame
	void Update () {

		if (m_activeAction == null) return;

		var elapsedTime = (Time.time - m_actionStartTime);

		// For example, 0.26 s into a 10 fps action gives round(2.6) = frame 3.
		int frame = Mathf.RoundToInt(elapsedTime * m_activeAction.framesPerSecond);

		if (frame >= m_activeAction.frames.Count)
		{
			if (m_activeAction.loop)
			{
				// loop the animation.
			}
			else
			{
				// end the animation 
				m_activeAction = null;
				// The renderer keeps showing the last frame drawn.
				m_currentFrame = 0;
				return;
			}
		}

		// A looping action needs no reset here, because setCurrentFrame wraps the index: frame 12
		// of a 10-frame action shows frame 2.
		setCurrentFrame(frame);
		 
	}

	public void setCurrentFrame(int i)
	{
		if (m_activeAction == null) return;
		m_currentFrame = i % m_activeAction.frames.Count;
		renderer.material.mainTexture = m_activeAction.frames[m_currentFrame];
	}
    
    public void setActiveAction(Action a)
    {
    	// Selecting the action that is already running does not restart it.
    	if (m_activeAction == a) return;	// doesn't make sense to do these things default
    	m_activeAction = a; 
    	m_currentFrame = 0; 
    	m_actionStartTime = Time.time;
    }
    
    public void setActiveAction(String actionName)
    {
    	if (!m_actionsByName.ContainsKey(actionName))
    	{
    		Debug.Log("FlipbookAnimation: Action with name " + actionName + " not found.");
    		return;
    	}

    	var a = m_actionsByName[actionName];
    	setActiveAction(a);
    }
    
    public Action activeAction()
    {
    	return m_activeAction;
    }

    public bool isFinished()
    {
    	return m_activeAction == null;
    }
    
    public float actionStartTime()
    {
    	return m_actionStartTime;
    }
    
    public int currentFrame()
    {
        return m_currentFrame;
    }
}
