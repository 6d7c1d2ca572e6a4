/*
 * Shows a single 3D preview model, either a character or a pet, in a HUD slot. It spins the model
 * each frame and fades in a dedicated light while the scene's main light is switched off. Both
 * init methods first destroy any current preview and parent the new one under ModelObject. They
 * then copy the model's stored offset onto ModelObject, swap in display materials and play an idle
 * animation. StartLight and OffLight share _val, and pet data is looked up by index in
 * _PetConfigParams.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HudCharacter3dModel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it holds whichever instance woke last.
    /// </summary>
    public static HudCharacter3dModel _this;

    public static class HudCharacter
    {
        public const int Link_FB_Data = 0;
    }
    public Transform ModelObject;
    public Light _light;

    private CharacterModel CharacterModel;
    private PetModel PetModel;

    public int CurrentIndex;
    /// <summary>
    /// Intensity the next StartLight fades from: 0 after Awake or OffLight, 1 after StartLight, so
    /// re-initialising while lit does not flash from dark.
    /// </summary>
    private float _val;

    [Header("Pet Config")]
    public PetConfigParams _PetConfigParams;

    public int _testPet;

    private void Awake()
    {
        _this = this;
        _val = 0;
    }

    // Hàm bật tắt hình mặc shop
    public void InitModel(int index, int skin = 0)
    {
        if (CharacterModel != null)
        {
            Destroy(CharacterModel.gameObject);
        }

        if (PetModel != null)
        {
            Destroy(PetModel.gameObject);
        }
        StartLight();
        CurrentIndex = index;
        CharacterModel model = MainCharacter._this.GetCharacterModel(index, skin);
        this.CharacterModel = model;
        // Local transform is zeroed after parenting so the model sits at ModelObject's origin; the
        // per-model offset is applied to ModelObject instead.
        this.CharacterModel.transform.SetParent(ModelObject);
        this.CharacterModel.transform.localPosition = Vector3.zero;
        this.CharacterModel.transform.localEulerAngles = Vector3.zero;

        ModelObject.localPosition = this.CharacterModel.Position;
        ModelObject.localEulerAngles = this.CharacterModel.Rotation;

        // Every renderer in ListRender gets the single HUD material, using the shader held in
        // _shaderAndroid.
        this.CharacterModel.MaterialHud.shader = this.CharacterModel._shaderAndroid;
        for (int i = 0; i < this.CharacterModel.ListRender.Length; i++)
        {
            this.CharacterModel.ListRender[i].material = this.CharacterModel.MaterialHud;
        }
        this.CharacterModel._animator.Play("idleHud");
    }

    public void InitPetModel(int index)
    {
        if (CharacterModel != null)
        {
            Destroy(CharacterModel.gameObject);
        }

        if (PetModel != null)
        {
            Destroy(PetModel.gameObject);
        }

        PetModel = GetPetModel(index, ModelObject, true);
        PetModel.transform.localPosition = Vector3.zero;
        PetModel.transform.localEulerAngles = Vector3.zero;

        ModelObject.localPosition = PetModel.Position;
        ModelObject.localEulerAngles = PetModel.Rotation;
        // Renderer.materials returns a copy, so slots are replaced in the copy and assigned back;
        // _listMat needs at least as many entries as the renderer has materials.
        Material[] petMats = PetModel._render.materials;
        for (int i = 0; i < petMats.Length; i++)
        {
            petMats[i] = PetModel._listMat[i];
        }
        PetModel._render.materials = petMats;

        PetModel._anim.Play("idle");
        StartLight();
    }

    public void DestroyModel()
    {
        if (CharacterModel != null)
        {
            Destroy(CharacterModel.gameObject);
        }

        if (PetModel != null)
        {
            Destroy(PetModel.gameObject);
        }
    }

    private void StartLight()
    {
        _light.enabled = true;
        _light.intensity = _val;
        // Tweens from the intensity just set (_val) to 1 over half a second.
        _light.DOIntensity(1, 0.5f);
        _val = 1;
        MainCharacter._this.MainLight.enabled = false;
    }

    public void OffLight()
    {
        _light.DOIntensity(0, 0.5f).OnComplete(() =>
        {
            _light.enabled = false;
            MainCharacter._this.MainLight.enabled = true;
        });
        _val = 0;
    }

    private void Update()
    {
        if (this.CharacterModel == null && this.PetModel == null)
        {
            return;
        }
        float value = 0;
        if (this.CharacterModel != null)
        {
            value = this.CharacterModel.SpeedRotate;
        }
        if (this.PetModel != null)
        {
            // If both models were present, the pet's speed would override the character's.
            value = this.PetModel.SpeedRotate;
        }

        if (MainCharacter._this._stopAnimInShop)
        {
            if (this.CharacterModel != null)
            {
                this.CharacterModel._animator.speed = 0;
            }
        }
        else
        {
            // SpeedRotate is degrees per second about local Y; at 30 and 60 fps this adds 0.5
            // degrees per frame.
            ModelObject.localEulerAngles = ModelObject.localEulerAngles + Vector3.up * (value * Time.deltaTime);
        }
    }

    public PetModel GetPetModel(int index, Transform parentTF, bool _instantiated)
    {
        // Only the true branch creates a scene object; false hands back the prefab reference from
        // the config.
        if (_instantiated)
        {
            return Instantiate(_PetConfigParams._ListConfigs[index]._model, parentTF);
        }
        return _PetConfigParams._ListConfigs[index]._model;
    }

    public string GetPetAvatar(int index)
    {
        // Index must lie within _ListConfigs, as with the other lookups.
        return _PetConfigParams._ListConfigs[index]._avarName;
    }

    public PetConfigParams.PetConfig GetPetConfig(int index)
    {
        return _PetConfigParams._ListConfigs[index];
    }
}
