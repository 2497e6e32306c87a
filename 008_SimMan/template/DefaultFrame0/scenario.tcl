# Code generator:	4.2-SimMan
#BeginSavedDiagram
#FrameIconComponents
#FrameIconComponent	Frame0	20	20
#EndFrameIconComponent
#EndFrameIconComponents
#Connections
#EndConnections
#EndSavedDiagram
