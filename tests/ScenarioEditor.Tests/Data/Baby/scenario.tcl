# Code generator:	3.3
# User convention:	NEW_USER_CONVENTION
#BeginSavedDiagram
#FrameIconComponents
#FrameIconComponent	Frame0	20	20
#displayName
#Initial State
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
#VitalSignsAction
#97;-;3700
#PulseStrengthAction
#-;-;-;-
#End
#End
#EndFrameIconComponent
#EndFrameIconComponents
#Connections
#EndConnections
#EndSavedDiagram
