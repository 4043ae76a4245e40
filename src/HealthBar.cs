/*
 * Shows one character's health and ultra bars, portrait and round wins. Awake caches the child
 * objects and hides both win markers, and attachTo binds a character and its State. refresh runs
 * every frame but does nothing until a character is attached.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {

    public GameObject character;
    
    private GameControllerScript m_gameController;

    GameObject m_character;
    bool m_player1;

    State m_state;
    
    GameObject m_portrait;
    GameObject m_win1, m_win2;
    Material m_lifeBarMaterial;
    Material m_ultraBarMaterial;
    
    void Awake()
    {
        m_gameController = GameControllerScript.GetInstance().GetComponent<GameControllerScript>();

        m_portrait = transform.FindChild("Portrait").gameObject;
        
        m_win1 = transform.FindChild("Win1").gameObject;
        m_win2 = transform.FindChild("Win2").gameObject;
        
        m_win1.renderer.enabled = false;
        m_win2.renderer.enabled = false;

        m_lifeBarMaterial = transform.FindChild("LifeBar").gameObject.renderer.material;
        m_ultraBarMaterial = transform.FindChild("UltraBar").gameObject.renderer.material;
        
        // No character is attached yet, so this call returns at once.
        refresh();
    }


    public void attachTo(GameObject character)
    {
        m_character = character;


        m_state = m_character.GetComponent<State>();

        // Any tag other than "Player 1" leaves m_player1 false, so the bar follows P2Score.
        if (m_character.tag == "Player 1")
        {
            m_player1 = true;
        }
                
        refresh(); 
    }
    
    public void refresh()
    {
        if (m_character == null)
        {
            return;
        }

        // Win markers by score: 0 hides both, 1 shows the first, 2 shows both, and anything above
        // 2 hides both.
        if (score() >= 1)
        {
            m_win1.renderer.enabled = true;
        }
        
        if (score() == 2)
        {
            m_win2.renderer.enabled = true;
        }
        
        if (score() == 0)
        {
            m_win1.renderer.enabled = false;
            m_win2.renderer.enabled = false;
        }
        
        if (score() > 2)
        {
            m_win1.renderer.enabled = false;
            m_win2.renderer.enabled = false;
        }
        
        // update character image state
        if (m_state.ultra >= m_state.maxUltra)
        {
            m_portrait.renderer.material.mainTexture = m_state.ultra2;
        }
        else
        {
            m_portrait.renderer.material.mainTexture = m_state.portrait;            
        }
        
            // update bar states.
        m_lifeBarMaterial.SetFloat("_VClip", m_state.health / m_state.maxHealth);
        // Both bars get current over maximum as their _VClip value.
        m_ultraBarMaterial.SetFloat("_VClip", m_state.ultra / m_state.maxUltra);
    }

    
    void Update()
    {
        refresh();
    }
    
    int score()
    {
        if (m_player1)
        {
            return m_gameController.P1Score;
        }
        else
        {
            return m_gameController.P2Score;
        }
    }
}
