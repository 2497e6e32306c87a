# Code generator:	4.2-SimMan
# User convention:	NEW_USER_CONVENTION
#BeginSavedDiagram
#FrameIconComponents
#FrameIconComponent	Frame0	20	20
#displayName
#Pupils
#relativeX
#20
#relativeY
#20
#numOfEventOutputs
#3
#preferredWidth
#300
#preferredHeight
#100
#listOfactionItems
#GenericAction: EyesAction
#DOC type="INT" name="SAPS_linkedPupils" value="0" ;DOC type="INT" name="docOverridePupilSizeRight" value="1" ;DOC type="INT" name="docOverridePupilSizeLeft" value="6" 
#End
#End
#EndFrameIconComponent
#EndFrameIconComponents
#Connections
#EndConnections
#EndSavedDiagram
