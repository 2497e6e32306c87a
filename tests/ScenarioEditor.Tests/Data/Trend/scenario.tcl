# Code generator:	3.3
# User convention:	NEW_USER_CONVENTION
#BeginSavedDiagram
#FrameIconComponents
#FrameIconComponent	Frame0	20	20
#displayName
#Initial State
#listOfactionItems
#TrendAction
#Falling;1;2;0;5;0;1
#End
#End
#EndFrameIconComponent
#EndFrameIconComponents
#Connections
#EndConnections
#EndSavedDiagram
