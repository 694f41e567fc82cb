/*
 * Character selection popup in the lobby. Init builds one UI_CharacterItem per character table row
 * and selects the user's saved character. SelectCharacter updates the preview and highlights, but
 * saves the choice only for owned characters, so locked characters can be previewed without being
 * selected. Purchasing needs at least 200 gold and opens a UI_PurchaseCharacter popup;
 * OnFinished_Purchase selects the bought character after a short delay and plays reveal effects on
 * its grid entry.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UI_CharacterPopup : MonoBehaviour
{
    public UI_Lobby _uiLobby;
    public UIGrid _uiGrid;
    public GameObject _characterItem;
    public Animator _characterAnimator;
    public GameObject _characterActive;
    public GameObject _characterDisable;
    public UI2DSprite _characterDisable_Image;
    public UILabel _characterName;
    public UILabel _ownedGold;
    public GameObject _purchaseCharacter;

    /// <summary>
    /// Character shown in the preview; it may be one the user does not own.
    /// </summary>
    private CharacterData _currentCharacterData;
    /// <summary>
    /// Items created by CreateCharacterList, used to set highlights and to find an item by id.
    /// </summary>
    private List<UI_CharacterItem> _characterList = new List<UI_CharacterItem>();
    /// <summary>
    /// Stored so that DelayedNewCharacterEffect, which runs after a delay, can read the id then.
    /// </summary>
    private int _purchasedId;

    public void Init()
    {
        CreateCharacterList();
        // Must follow CreateCharacterList, since SelectCharacter walks _characterList to set
        // highlights.
        SelectCharacter(MonoSingleton<GameGlobal>.Instance._userInfo.selectedCharacterId);
    }
    
    /// <summary>
    /// Requires _currentCharacterData, so SelectCharacter must run first. Owned characters load the
    /// animator controller at Character/&lt;imageName&gt;/PlayerObject and play Idle; others show
    /// the disabled sprite and ???.
    /// </summary>
    public void RefreshUI()
    {
        if (MonoSingleton<GameGlobal>.Instance._userInfo.ownedCharacterList.Contains(_currentCharacterData.id))
        {
            _characterActive.SetActive(true);
            _characterDisable.SetActive(false);
            
            _characterAnimator.runtimeAnimatorController = Resources.Load("Character/" + _currentCharacterData.imageName + "/PlayerObject") as RuntimeAnimatorController;
            _characterAnimator.Play("Idle");
            _characterName.text = _currentCharacterData.characterName;
        }
        else
        {
            _characterActive.SetActive(false);
            _characterDisable.SetActive(true);
            
            _characterDisable_Image.sprite2D = Resources.Load<Sprite>("Character/" + _currentCharacterData.imageName + "/00_Disable");
            _characterName.text = "???";
        }

        _ownedGold.text = MonoSingleton<GameGlobal>.Instance._userInfo.gold.ToString();
    }

    public void CreateCharacterList()
    {
        // Clearing both the list and the grid children keeps them in step when the list is
        // rebuilt.
        _characterList.Clear();
        
        NGUITools.DestroyChildren(_uiGrid.transform);

        List<CharacterData> characterList = TableManager._characterTable.Values.ToList();

        for (int i = 0; i < characterList.Count; i++)
        {
            GameObject character = NGUITools.AddChild(_uiGrid.gameObject, _characterItem);
            character.name = characterList[i].id.ToString();
            
            UI_CharacterItem item = character.GetComponent<UI_CharacterItem>();
            item.Init(characterList[i].id);
            
            _characterList.Add(item);
        }

        // Lays out the new children once all items are added.
        _uiGrid.Reposition();
    }

    public void SelectCharacter(int characterId)
    {
        _currentCharacterData = TableManager._characterTable.GetDataFromId(characterId);
        
        // Only owned characters are stored and saved; selecting a locked one changes the preview
        // only, and the earlier saved choice stays.
        if (MonoSingleton<GameGlobal>.Instance._userInfo.ownedCharacterList.Contains(characterId))
        {
            MonoSingleton<GameGlobal>.Instance._userInfo.selectedCharacterId = characterId;
            MonoSingleton<GameGlobal>.Instance.SaveUserInfo();
        }
        
        for (int i = 0; i < _characterList.Count; i++)
        {
            // Items whose id matches show the selection marker; all others hide it.
            _characterList[i]._select.SetActive(_characterList[i].CharacterId == characterId);

            if (_characterList[i].CharacterId == characterId)
            {
                // Only the selected item is redrawn, which picks up a changed ownership state
                // after a purchase.
                _characterList[i].RefreshUI();
            }
        }
  
        RefreshUI();
    }

    #region Click Event

    public void OnClick_Purchase()
    {
        // With fewer than 200 gold, an alert is shown and no purchase popup opens.
        if (MonoSingleton<GameGlobal>.Instance._userInfo.gold < 200)
        {
            UI_Dialog.CreateAlert("金币不足够!");
            return;
        }
        
        List<CharacterData> characterList = TableManager._characterTable.Values.ToList();

        for (int i = 0; i < MonoSingleton<GameGlobal>.Instance._userInfo.ownedCharacterList.Count; i++)
        {
            var ownedCharacter = TableManager._characterTable.GetDataFromId(MonoSingleton<GameGlobal>.Instance._userInfo.ownedCharacterList[i]);
            characterList.Remove(ownedCharacter);
        }

        // The purchase popup is parented under this popup and told which character is being
        // previewed.
        var popup = NGUITools.AddChild(gameObject, _purchaseCharacter); 
        popup.GetComponent<UI_PurchaseCharacter>().Init(_currentCharacterData.id);
        
        AudioController.Play("Btn_RandomBox");
    }


    public void OnFinished_Purchase(int characterId)
    {
        Debug.Log("OnFinished_Purchase()");
        _purchasedId = characterId;
        UI_CharacterItem newItem = _characterList.Find(a => a.CharacterId == characterId);
        // The id must belong to an item in _characterList; otherwise Find returns null and
        // newItem.transform throws.
        StartCoroutine(DelayedNewCharacterEffect(newItem.transform));
    }

    IEnumerator DelayedNewCharacterEffect(Transform target)
    {
        // Waits 0.1 seconds, so the selection and effects happen after OnFinished_Purchase has
        // returned.
        yield return new WaitForSeconds(0.1f);

        SelectCharacter(_purchasedId);
        
        var effect_newCharacter = NGUITools.AddChild(target.gameObject, Resources.Load("Prefab/FX/FX_NewCharacter") as GameObject);
        var effect_twinkle = NGUITools.AddChild(target.gameObject, Resources.Load("Prefab/FX/FX_TwinkleGroup") as GameObject);
        
        // Re-parenting to the target and zeroing the local position centers each effect on the
        // item; the scales 0.35 and 0.5 set their sizes.
        effect_newCharacter.transform.parent = target;
        effect_newCharacter.transform.localPosition = Vector3.zero;
        effect_newCharacter.transform.localScale = Vector3.one * 0.35f;
        
        effect_twinkle.transform.parent = target;
        effect_twinkle.transform.localPosition = Vector3.zero;
        effect_twinkle.transform.localScale = Vector3.one * 0.5f;
        
        AudioController.Play("RandomBox_CH_Add");
        
        
    }
    
    public void OnClick_Close()
    {        
        AudioController.Play("Btn_Common");
        
        // The lobby UI is refreshed before this popup is hidden.
        _uiLobby.RefreshUI();
        gameObject.SetActive(false);
        
        AndroidModel.AdShowFailed();
        
    }
    #endregion
    
    
}
