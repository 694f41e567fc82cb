/*
 * One entry in the character grid. Init loads the character's table row, caches the parent popup,
 * scroll view and lobby root, and draws the entry. RefreshUI shows the active sprite and name for
 * owned characters and a disabled sprite with ??? otherwise. Clicking forwards the id to the
 * popup's SelectCharacter.
 */
using System.Linq;
using UnityEngine;

public class UI_CharacterItem : MonoBehaviour
{
    public UI2DSprite _image;
    public UILabel _name;
    public GameObject _select;
    private UIRoot_Lobby _uiRoot;
    private UI_CharacterPopup _uiCharacterPopup;
    private CharacterData _characterData;

    private UIScrollView _uiScrollView;

    /// <summary>
    /// Valid only after Init has set _characterData; reading it earlier throws.
    /// </summary>
    public int CharacterId
    {
        get { return _characterData.id; }
    }
    
    private float _scale;
    private float _positionX;
    private const float _gridLength = 400f;

    void Start()
    {
   
    }

    public void Init(int characterId)
    {
        _characterData = TableManager._characterTable.GetDataFromId(characterId);

        // Parents are looked up once and reused, so repeated Init calls skip the hierarchy search.
        if (_uiCharacterPopup == null)
        {
            _uiCharacterPopup = GetComponentInParent<UI_CharacterPopup>();
        }

        if (_uiScrollView == null)
        {
            _uiScrollView = GetComponentInParent<UIScrollView>();
        }

        if (_uiRoot == null)
        {
            _uiRoot = GetComponentInParent<UIRoot_Lobby>();
        }
        
        RefreshUI();
    }

    /// <summary>
    /// The sprite path is Character/&lt;imageName&gt;/00_Active or 00_Disable under Resources.
    /// Ownership is read fresh from the global user info on each call, so calling this after a
    /// purchase updates the entry.
    /// </summary>
    public void RefreshUI()
    {
        string path = string.Empty;
        if (MonoSingleton<GameGlobal>.Instance._userInfo.ownedCharacterList.Contains(_characterData.id))
        {
            path = "Character/" + _characterData.imageName + "/00_Active";
            _name.text = _characterData.characterName;    
        }
        else
        {
            path = "Character/" + _characterData.imageName + "/00_Disable";
            _name.text = "???";
        }
        
        _image.sprite2D = Resources.Load<Sprite>(path);
    }

    #region Button

    public void OnClick_Select()
    {
        AudioController.Play("Btn_Common");
        // Relies on Init having found a parent UI_CharacterPopup.
        _uiCharacterPopup.SelectCharacter(_characterData.id);
    }
    #endregion
}
