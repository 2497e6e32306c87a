# Code generator:	4.2-SimMan
# User convention:	NEW_USER_CONVENTION
#BeginSavedDiagram
#FrameIconComponents
#FrameIconComponent	Frame0	20	20
#displayName
#Sinus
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
#SetECG
#sinus;None;-;80;2;-;-;0;0;-;
#End
#End
#EndFrameIconComponent
#FrameIconComponent	Frame1	400	20
#displayName
#Fibrillation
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
#SetECG
#vf;None;-;0;280;-;-;0;0;-;
#End
#End
#EndFrameIconComponent
#EndFrameIconComponents
#Connections
#EndConnections
#EndSavedDiagram
