# Code generator:	4.2-SimMan
# User convention:	NEW_USER_CONVENTION
#BeginSavedDiagram
#FrameIconComponents
#FrameIconComponent	Frame0	20	20
#displayName
#Moaning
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
#VocalSoundsAction
#Moan;1;5
#End
#End
#EndFrameIconComponent
#EndFrameIconComponents
#Connections
#EndConnections
#EndSavedDiagram
