# Code generator:	3.3
# User convention:	NEW_USER_CONVENTION
#BeginSavedDiagram
#FrameIconComponents
#FrameIconComponent	Frame0	20	20
#displayName
#Initial State
#listOfactionItems
#GenericAction: SoundAction
#DOC type="INT" name="VOCAL Auscultation tool Heart" value="0"
#GenericAction: FluidsAction
#DOC type="INT" name="Current urine flow" value="1"
#DrugHandlerAction
#Pain;1;
#End
#Output1
#MedicationEvent
#Medications\Epinephrine
#Output2
#DefibEvent
#d
#Output3
#PrecordialThumpEvent
#p
#End
#EndFrameIconComponent
#FrameIconComponent	Frame1	400	20
#displayName
#Treated
#listOfactionItems
#VitalSignsAction
#99;-;-
#End
#End
#EndFrameIconComponent
#EndFrameIconComponents
#Connections
#Frame0	Frame1	2	1
#Frame0	Frame1	3	1
#Frame0	Frame1	4	1
#EndConnections
#EndSavedDiagram
