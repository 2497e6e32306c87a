/*
 * Backs the picker of non-medical response kinds for a NonMedicalResponsesViewModel. Each action
 * first awaits TryCloseAsync on this picker and only then forwards to the matching method on the
 * owning view model, so the picker is closed before that method runs. The Is...Allowed properties
 * let the view enable or disable entries based on the owner's current state.
 */
using System;
using Caliburn.Micro;

namespace SimDesigner.ViewModels {
    public class NonMedicalResponsesLibraryViewModel : ViewModelBase {
        NonMedicalResponsesViewModel vm;
        /// <summary>
        /// Set at construction; a handler picker never allows a state change.
        /// </summary>
        bool IsHandler;

        public NonMedicalResponsesLibraryViewModel(NonMedicalResponsesViewModel vm,bool isHandler) {
            this.vm = vm;
            this.IsHandler = isHandler;
        }

        public bool IsChangeStateAllowed {
            get {
                if (IsHandler)
                    return false;
                // Needs an embedded condition whose NextId is 0; when EmbeddedCondition is null,
                // the lifted comparison is null == 0, which is false.
                return vm.EmbeddedCondition?.NextId == 0;
            }
        }
        /// <summary>
        /// Scenario control and input dialog entries are offered only while the owner has no
        /// response of that kind yet.
        /// </summary>
        public bool IsScenarioControlAllowed => !vm.HasScenarioControlResponse;
        public bool IsInputDialogAllowed => !vm.HasInputDialogResponse;

        public async void MediaFiles() {
            await TryCloseAsync();
            vm.MediaFiles();
        }

        public async void VocalSounds() {
            await TryCloseAsync();
            vm.VocalSounds();
        }

        public async void SetTimer() {
            await TryCloseAsync();
            vm.SetTimer();
        }

        public async void CreateNewTimer() {
            await TryCloseAsync();
            vm.CreateNewTimer();
        }

        public async void Comment() {
            await TryCloseAsync();
            vm.Comment();
        }

        public async void InstructorFeedback() {
            await TryCloseAsync();
            vm.InstructorFeedback();
        }

        public async void InputDialog() {
            await TryCloseAsync();
            vm.InputDialog();
        }

        public async void CreateNewInputDialog() {
            await TryCloseAsync();
            vm.CreateNewInputDialog();
        }


        public async void SetCustomVariable() {
            await TryCloseAsync();
            vm.SetCustomVariable();
        }

        public async void CreateNewCustomVariable() {
            await TryCloseAsync();
            vm.CreateNewCustomVariable();
        }

        public async void AddLLEAPGUILayout() {
            await TryCloseAsync();
            vm.AddLLEAPGUILayout();
        }

        public async void SetLLEAPGUILayout() {
            await TryCloseAsync();
            vm.SetLLEAPGUILayout();
        }

        public async void ChangeState() {
            await TryCloseAsync();
            vm.ChangeState();
        }

        /// <summary>
        /// The scenario control actions differ only in the ScenarioControlEnum value passed;
        /// EndScenarioAndDebrief passes END with the extra argument true.
        /// </summary>
        public async void StartScenario() {
            await TryCloseAsync();
            vm.ScenarioControl(Zalrevel.ScenarioFileLib.Enumerations.ScenarioControlEnum.START);
        }

        public async void EndScenario() {
            await TryCloseAsync();
            vm.ScenarioControl(Zalrevel.ScenarioFileLib.Enumerations.ScenarioControlEnum.END);
        }

        public async void EndScenarioAndDebrief() {
            await TryCloseAsync();
            vm.ScenarioControl(Zalrevel.ScenarioFileLib.Enumerations.ScenarioControlEnum.END,true);
        }

        public async void PauseScenario() {
            await TryCloseAsync();
            vm.ScenarioControl(Zalrevel.ScenarioFileLib.Enumerations.ScenarioControlEnum.PAUSE);
        }

        public async void FastForwardScenario() {
            await TryCloseAsync();
            vm.ScenarioControl(Zalrevel.ScenarioFileLib.Enumerations.ScenarioControlEnum.FAST_FORWARD);
        }

        public async void RegisterEvent() {
            await TryCloseAsync();
            vm.RegisterEvent();
        }

        /// <summary>
        /// Unlike the other actions, this one does not await the close task and forwards nothing.
        /// </summary>
        public void Cancel() {
            TryCloseAsync();
        }
    }
}
