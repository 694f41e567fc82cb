/*
 * Random-box purchase animation. Init must set the character id first. An opening animation event
 * enables tapping, and every tap shakes the box until enough taps have been made. The box then
 * opens, the purchase is recorded, the new character is shown, and after 1.5 seconds the popup is
 * notified and this object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class UI_PurchaseCharacter : MonoBehaviour
{
    public GameObject   _tapTrigger;
    public GameObject   _newCharacterEffect;
    public GameObject   _imageHighlight;

    public Transform    _imageTransform;
    public UI2DSprite   _newCharacterImage;
    public UILabel      _uiCharacterName;

    public GameObject   _twinkle;
    public GameObject   _finger;

    private UI_CharacterPopup   _uiCharacterPopup;
    private Animator            _animator;
    private int                 _characterId;
    private int                 _tapCount = 0;

    /// <summary>
    /// The largest offset, in local units, of each shake step on both axes.
    /// </summary>
    private float               _range = 40f;

    //============================================================
    private void Start()
    {
        _animator = GetComponent<Animator>();
        _uiCharacterPopup = GetComponentInParent<UI_CharacterPopup>();
        _newCharacterImage.gameObject.SetActive(false);
    }

    public void Init(int characterId)
    {
        _characterId = characterId;
    }

    public void OnFinished_StartAnimation()
    {
        // Taps are accepted only after the opening animation reports its end.
        _tapTrigger.SetActive(true);
        _animator.enabled = false;
    }

    public void OnDropSound()
    {
        AudioController.Play("RandomBox_Drop");
    }

    private void PurchaseCharacter()
    {
        // No gold check is made here: the character is added and 200 gold is subtracted, then the
        // user info is saved. The new owned count goes to TriggerManager.
        MonoSingleton<GameGlobal>.Instance.AddCharacter(_characterId);
        MonoSingleton<GameGlobal>.Instance._userInfo.gold -= 200;
        MonoSingleton<GameGlobal>.Instance.SaveUserInfo();
        MonoSingleton<TriggerManager>.Instance.OnCharacter_Collection(MonoSingleton<GameGlobal>.Instance._userInfo.ownedCharacterList.Count);

        CharacterData data = TableManager._characterTable.GetDataFromId(_characterId);
        _uiCharacterName.text = data.characterName;
        _imageTransform.gameObject.SetActive(false);
        _newCharacterImage.gameObject.SetActive(true);
        string imagePath = "Character/" + data.imageName + "/00_Active";
        _newCharacterImage.sprite2D = Resources.Load<Sprite>(imagePath);
        NGUITools.AddChild(gameObject, _newCharacterEffect);
    }

    public void OnClick_Tap()
    {
        // The count starts at 0 and grows on each shaking tap, so taps 1 to 8 raise it to 8 and
        // tap 9 sees 8 > 7 and opens the box.
        if (_tapCount > 7)
        {
            AudioController.Play("RandomBox_Open");
            // Disabling the tap trigger keeps later taps from running the purchase a second time.
            _tapTrigger.SetActive(false);
            _twinkle.SetActive(false);
            _finger.SetActive(false);
            PurchaseCharacter();
            StartCoroutine(DelayedDestroy());
        }
        else
        {
            AudioController.Play("RandomBoxTap");
            _tapCount++;
            StartCoroutine(VibrateImage());
        }
    }

    private IEnumerator DelayedDestroy()
    {
        yield return new WaitForSeconds(1.5f);
        // The popup receives the id before this object is destroyed.
        _uiCharacterPopup.OnFinished_Purchase(_characterId);
        Destroy(gameObject);
    }

    private IEnumerator VibrateImage()
    {
        // The shake moves the image to four random offsets within ±_range, 0.02 seconds apart,
        // with the highlight shown during the first two. It always ends at the origin, so
        // overlapping shakes from fast taps still leave the image centered.
        _imageTransform.localPosition = new Vector3(Random.Range(-_range, _range), Random.Range(-_range, _range), 0);
        _imageHighlight.SetActive(true);
        yield return new WaitForSeconds(0.02f);
        _imageTransform.localPosition = new Vector3(Random.Range(-_range, _range), Random.Range(-_range, _range), 0);
        yield return new WaitForSeconds(0.02f);
        _imageHighlight.SetActive(false);
        _imageTransform.localPosition = new Vector3(Random.Range(-_range, _range), Random.Range(-_range, _range), 0);
        yield return new WaitForSeconds(0.02f);
        _imageTransform.localPosition = new Vector3(Random.Range(-_range, _range), Random.Range(-_range, _range), 0);
        yield return new WaitForSeconds(0.02f);
        _imageTransform.localPosition = Vector3.zero;
    }

}
