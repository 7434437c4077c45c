/*
 * Shared state for the status menu: references to managers, master, save and user data, plus the
 * character being shown, the parts selection and the dyeing colors. It is a plain holder of public
 * fields that the menu states read and write directly, with nothing kept in sync automatically.
 */
using UnityEngine;

namespace Briletro
{
    public class StatusMenuContext
    {
        public FieldMessageResource message;
        public CharacterManager characterManager;
        public FieldContext fieldContext;
        public Authenticate authenticate;
        public UpdateAvatar updateAvatar;
        public MapManager mapManager;
        public MasterDatas masterDatas;
        public SaveData saveData;
        public UserData userData;
        public GameConfigData gameConfigData;
        public int[] partsIndexes;
        public int selectPartsIndex;
        public Color prevDyeingColor;
        public Color currentDyeingColor;
        public int currentDyeingIndex;
        public bool initUpdate;
        public AvatarTutorialFieldMain tutorialContext;
        public int currentCharacterIndex;
        public int currentCharacterId;
        public ItemEquipType itemListEquipType;
        public CharacterStatus playerStatus;
        /// <summary>
        /// StatusMenuStateStatus passes currentCharacter together with currentCharacterStatus when
        /// it rebuilds the job list, so both fields should describe the same character.
        /// </summary>
        public Character currentCharacter;
        public CharacterStatus currentCharacterStatus;
        public CharacterData currentCharacterData;
        public EquipData prevEquipData;
        /// <summary>
        /// The head avatar button of StatusMenuUI, whose label EquipModelLoader sets.
        /// </summary>
        public LegacyUIRawImageButton visibleHeadButton;

        //! 表示中のキャラクター (the status detail window reads it).
        public Character GetCurrentCharacter()
        {
            return currentCharacter;
        }
    }
}
