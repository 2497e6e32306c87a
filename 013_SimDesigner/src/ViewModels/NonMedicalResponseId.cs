/*
 * Identifies one non-medical response kind by its enum value, exposed boxed as Id, with a display
 * name translated once at construction; selecting it does nothing.
 */
namespace SimDesigner.ViewModels {
    public class NonMedicalResponseId : IResponseId {
        public object Id => EnumId;
        public NonMedicalResponseEnum EnumId { get; private set; }
        public string DisplayName { get; private set; }

        public NonMedicalResponseId(NonMedicalResponseEnum enumId) {
            EnumId = enumId;
            DisplayName = Localization.TranslateEnum(enumId);
        }

        public void Selected() {
        }
    }
}
