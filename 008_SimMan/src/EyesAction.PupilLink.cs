namespace SimMan
{
    public partial class EyesAction
    {
        /// <summary>
        /// Links or unlinks the two pupils: the link picture shows the state, and on linking the
        /// right pupil takes the left pupil's size (as leftPupil_SelectedIndexChanged keeps it).
        /// </summary>
        private void setEyesLinked(bool linked)
        {
            eyesAreLinked = linked;
            if (linkedImages != null)
            {
                linkedPictureBox.Image = linkedImages[linked ? 0 : 1];
            }
            if (linked && rightPupil.Items.Count == leftPupil.Items.Count)
            {
                rightPupil.SelectedIndex = leftPupil.SelectedIndex;
            }
        }
    }
}
