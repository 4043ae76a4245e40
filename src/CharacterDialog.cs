/*
 * Runs a two-player selection screen over a MultiMenu. Each nested PlayerSelection polls one input
 * axis and one confirm button, moves its own selector in the menu, shows the selected item's
 * portrait and name, and swaps its status texture between confirm and ready. Readiness flows
 * through the ready callbacks: checkFinished raises finished once both players are ready, and in
 * single-player character selection player 1 confirming hands control to player 2, which then
 * reads player 1's input. init must be called before Update does anything, since both selections
 * stay null until then.
 */
using UnityEngine;
using System;

/// <summary>
/// Raised with the dialog once both players are ready.
/// </summary>
public delegate void CharacterDialogFinished(CharacterDialog d);

public class CharacterDialog : Dialog 
{  
    public bool selectLevelMode;
    public Texture confirmTexture;
    public Texture readyTexture;
    protected MultiMenu m_menu;
    PlayerSelection m_p1;
    PlayerSelection m_p2;
    public CharacterDialogFinished finished;
    public float cooldownTime = 0.25f;

    void Start()
    {
        // Moves the dialog 0.1 units along z from its placed position.
        transform.position = new Vector3(transform.position.x, 
                                         transform.position.y, 
                                         transform.position.z + 0.1f);
    }

    public void init(bool multiplayer)
    {
        m_menu = transform.FindChild("Menu").GetComponent<MultiMenu>();
        // In level mode both players share the background plane as their portrait, and a missing
        // Name child leaves the label null so updatePortrait skips it.
        if (selectLevelMode)
        {        
        	Transform t1 = transform.FindChild("P1").FindChild("Name");
        	GameObject t1o = null;
        	if (t1 != null) t1o = t1.gameObject;
            Transform t2 = transform.FindChild("P2").FindChild("Name");
        	GameObject t2o = null;
        	if (t2 != null) t2o = t2.gameObject;

	        m_p1 = new PlayerSelection(this, 
	                                   transform.FindChild("BackgroundPlane").gameObject,
	                                   transform.FindChild("P1").FindChild("Status").gameObject,
	                                   t1o, 0);
	        
	        m_p2 = new PlayerSelection(this,
	                                   transform.FindChild("BackgroundPlane").gameObject,
	                                   transform.FindChild("P2").FindChild("Status").gameObject,
	                                   t2o, 1);

            if (!multiplayer)
            {
                // The ready callback is still the default no-op here because handlers are assigned
                // below, so this only marks player 2 ready and sets its texture.
                m_p2.setReady(true);
            }
        }
        else
        {
	        m_p1 = new PlayerSelection(this, transform.FindChild("P1").gameObject, 0);
	        m_p2 = new PlayerSelection(this, transform.FindChild("P2").gameObject, 1);        	
        }

        m_p1.setInputAxis("Player 1 Horizontal");
        m_p1.setConfirmButton("Player 1 Block");
        
        if (multiplayer)
        {
            m_p2.setInputAxis("Player 2 Horizontal");
            m_p2.setConfirmButton("Player 2 Block");
            // Player 2's axis value is negated, so a positive input selects the previous item for
            // that player.
            m_p2.setInvertAxis(true);
            m_p2.setEnabled(true);                        
            m_p1.ready = checkFinished;
        } 
        else 
        {   
            // Player 2 reuses player 1's controls; in character selection it stays disabled until
            // singleP1Ready enables it, and in level selection it is already ready.
            m_p2.setInputAxis("Player 1 Horizontal");
            m_p2.setConfirmButton("Player 1 Block");
            m_p2.setEnabled(false);
            if (!selectLevelMode)
            {
                m_p1.ready = singleP1Ready;
            }
            else
            {
                m_p1.ready = checkFinished;
            }
        }
        

        m_p1.setEnabled(true);
        m_p2.ready = checkFinished;
    }

    void singleP1Ready()
    {
        // Disabling player 1 freezes its choice and ready state while the same controls pick
        // player 2's character.
        m_p1.setEnabled(false);
        m_p2.setEnabled(true);
    }

    void checkFinished()
    {
        // Called whenever either player confirms, so finished fires on each confirm made while the
        // other player is already ready.
        if (m_p1.isReady() && m_p2.isReady())
        {
            finished(this);
        }
    }

    void Update()
    {
        if (m_p1 != null) m_p1.checkInput();
        if (m_p2 != null) m_p2.checkInput();
    }

    public MultiMenuItem selection(int id)
    {
        return m_menu.selectedItem(id);
    }
    
    private class PlayerSelection
    {    
        /// <summary>
        /// Default no-op so setReady can fire before a handler is assigned.
        /// </summary>
        public System.Action ready = () => {}; 
        CharacterDialog m_dialog;
        float m_cooldown;
        GameObject m_portrait;
        GameObject m_status;
        GameObject m_label;
        String m_inputAxis;
        String m_confirmButton;
        int m_id;
        bool m_ready;
        bool m_enabled;
        bool m_invertedAxis;

        public PlayerSelection(CharacterDialog c, GameObject portrait, GameObject status,
                                GameObject label, int id)
        { // portrait display and status display
            m_portrait = portrait;
            m_status = status; 
            m_dialog = c;
            m_id = id;
            m_label = label;
            updatePortrait();
            setReady(false);
        }

        public PlayerSelection(CharacterDialog c, GameObject playerObject, int id)
        { // a player text box, will be generated
            m_portrait = playerObject.transform.FindChild("Portrait").gameObject;
            m_status = playerObject.transform.FindChild("Status").gameObject;
            m_label = playerObject.transform.FindChild("Name").gameObject;
            m_dialog = c;
            m_id = id;
            updatePortrait();
            setReady(false);
        }
        
        public void checkInput()
        {
            if (!m_enabled) return;

            // m_cooldown starts at 0, so the first enabled frame only decrements it; after each
            // move, input and confirm are ignored until cooldownTime runs out, e.g. 0.25 s is
            // about 15 frames at 60 frames per second.
            if (m_cooldown < 0)
            {
                float input = Input.GetAxis(m_inputAxis);

                // navigation is locked until the full game has been purchased.
                if (!GameObject.Find("OuyaGameObject").GetComponent<IAPDetail>().purchasedFullGame)
                {
                    input = 0;
                }
                
                // Confirm is handled before navigation, so moving the stick on the same frame
                // clears the readiness again.
                if (Input.GetButtonDown(m_confirmButton))
                {
                    setReady(true);
                }
                
                if (m_invertedAxis) input = -input;
                
                // navigate right
                if (input > 0)
                {
                    // The player id selects which selector in the shared menu moves.
                    m_dialog.m_menu.selectNext(m_id);
                    m_cooldown = m_dialog.cooldownTime;
                    updatePortrait();
                    setReady(false);
                }
                // navigate left
                if (input < 0)
                {
                    m_dialog.m_menu.selectPrevious(m_id);
                    m_cooldown = m_dialog.cooldownTime;
                    updatePortrait();
                    setReady(false);
                }
            }
            else
            {
                m_cooldown -= Time.deltaTime;
            }
        }
        
        // status is, for example, the fist thing on player1
        public void setReady(bool ready)
        {
            // Every call with true fires the ready callback, even if the player was already ready.
            m_ready = ready;
            if (!ready)
            {
                m_status.renderer.material.mainTexture = m_dialog.confirmTexture;
            }
            else
            {
                m_status.renderer.material.mainTexture = m_dialog.readyTexture;
                this.ready();
            }
        }
        
        // portrait is the hero's image
        private void updatePortrait()
        {
            // The selected item is read as a PortraitItem for its big portrait and name label
            // textures.
            PortraitItem item = m_dialog.m_menu.selectedItem(m_id) as PortraitItem;
            if (m_portrait != null)
            {
                m_portrait.renderer.material.mainTexture = item.bigCharacterPortrait; // portrait
            }
            if (m_label != null)
            {
                m_label.renderer.material.mainTexture = item.characterNameLabel; // name
            }
        }

        public void setInputAxis(String inputAxis)
        {
            m_inputAxis = inputAxis;
        }

        /**
        * Set the confirm button.
        */
        public void setConfirmButton(String button)
        {
            m_confirmButton = button;
        }

        public void setEnabled(bool enabled)
        {
            m_enabled = enabled;
        }

        public void setInvertAxis(bool enabled)
        {
            m_invertedAxis = enabled;
        }
        

        public bool isReady()
        {
            return m_ready;
        }
    }
    
}
