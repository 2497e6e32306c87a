# Code generator:	3.3
# User convention:	NEW_USER_CONVENTION
#BeginSavedDiagram
#FrameIconComponents
#FrameIconComponent	Frame0	20	20
#displayName
#Initial State
#numOfEventOutputs
#5
#listOfactionItems
#GenericAction: SoundAction
#DOC type="INT" name="VOCAL Auscultation tool Heart" value="0"
#GenericAction: FluidsAction
#DOC type="INT" name="Current urine flow" value="1"
#DrugHandlerAction
#Pain;1;
#TrendMaxMinAction
#95;90;-;-;3850;3550;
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
#Output4
#DrugInputs
#MORPHINE;21;5;mg;1;NA;0;
#Output5
#GenericEvent: MenuItemEvent
#<event><source>DOC</source><name>Tourniquet/leg</name><value>1</value><type>BOOL</type></event>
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
#Frame0	Frame1	5	1
#Frame0	Frame1	6	1
#EndConnections
#EndSavedDiagram
