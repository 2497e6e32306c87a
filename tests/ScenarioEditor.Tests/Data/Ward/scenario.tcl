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
#TrendAction
#Falling;1;0;0;60;0;0
#End
#Output1
#CPREvent
#B
#End
#EndFrameIconComponent
#FrameIconComponent	Frame1	400	20
#displayName
#Recovered
#relativeX
#400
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
#99;-;-
#End
#End
#EndFrameIconComponent
#EndFrameIconComponents
#Connections
#Frame0	Frame1	2	1
#EndConnections
#EndSavedDiagram
