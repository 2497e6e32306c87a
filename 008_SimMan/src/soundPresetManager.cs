/*
 * Keeps one shared set of body-sound presets (heart, combined lungs, left lung, right lung,
 * bowel), seeded from a template file and overlaid by a user save file. On the first get() call
 * the instance parses the template XML into defaultPresets and into the lists of selectable sound
 * names. It then loads the saved presets, or clones of the defaults when no save file exists. Any
 * loaded combined lungs preset is split into separate left and right lung presets. Callers edit
 * Presets, reset entries from defaultPresets, and write back through savePresetsToFile or the
 * SavedPresetFileOnSave getter.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace SimMan
{
	/// <summary>
	/// Created lazily by get(); both XML sources are read once in the constructor, and the save
	/// file is read again only through reloadSavePresets.
	/// </summary>
	class soundPresetManager
	{
		#region Singleton pattern
		/// <summary>
		/// Null until the first successful get(); if the constructor throws, it stays null and the
		/// next get() tries again.
		/// </summary>
		private static soundPresetManager instance;

		/// <summary>
		/// loadDefaultData must run before loadSavedPresets, because with no save file
		/// loadSavedPresets falls back to setToDefault, which clones from defaultPresets; in the
		/// other order the working set would come out empty.
		/// </summary>
		private soundPresetManager()
		{
			// The same path is looked up again in savePresets, so a change in FolderManager takes
			// effect on the next save.
			saveFileName = FolderManager.get().getSoundPresetFileInfo(false).FullName;

			loadDefaultData();
			loadSavedPresets();
		}
		/// <summary>
		/// The first call does all the file parsing and can throw FileNotFoundException or
		/// XmlException from loadDefaultData; later calls return the same object.
		/// </summary>
		public static soundPresetManager get()
		{
			if (instance == null)
			{
				instance = new soundPresetManager();
			}
			return instance;
		}
		#endregion

		/// <summary>
		/// Joined with the supplied profiles directory in loadDefaultData; the template must exist
		/// there or construction fails.
		/// </summary>
		private string defaultFile = "Stand Alone Patient Simulator.cfgtemplate";
		public int maxVolume = 10;
		public int minVolume = -1;

		/// <summary>
		/// Working set that callers edit and savePresets serializes; loadSavedPresets and
		/// setToDefault() replace the object, so a reference taken earlier from Presets keeps the
		/// old set.
		/// </summary>
		private soundPresets presets = new soundPresets();
		/// <summary>
		/// Filled only by loadDefaultData and never edited afterwards; both setToDefault overloads
		/// clone from it.
		/// </summary>
		private soundPresets defaultPresets = new soundPresets();
		private string saveFileName;
		/// <summary>
		/// These four lists hold the sound names from the template's typefile blocks; each stays
		/// null until the template or one of the getters creates it.
		/// </summary>
		private ArrayList lungSoundsMan;
		private ArrayList lungSoundsBaby;
		private ArrayList heartSounds;
		private ArrayList bowelSounds;
		/// <summary>
		/// When true, every read of SavedPresetFileOnSave writes the working set to disk.
		/// </summary>
		private bool savedPresetFileOnSave = false;

		#region properties
		/// <summary>
		/// Whatever object is assigned here is what the next save writes.
		/// </summary>
		public soundPresets Presets
		{
			get { return presets; }
			set { presets = value; }
		}
		#endregion

		#region public methods
		/// <summary>
		/// Restores one preset: clones the first default with matching type and typeIndex, then
		/// overwrites the working preset at the same type and typeIndex. If no default matches, the
		/// working set is left unchanged.
		/// </summary>
		public void setToDefault(int index, soundPreset.type _type)
		{
			soundPreset selected = null;
			foreach(soundPreset p in defaultPresets.Presets)
			{
				if(p.myType == _type)
				{
					if(p.typeIndex == index)
					{
						// Cloned so later edits to the working preset cannot change the default it
						// came from.
						selected = (soundPreset)p.Clone();
						break;
					}
				}
			}
			// Finds the position of the preset with the same type and typeIndex in presets and
			// writes the clone at that position.
			int i = 0;
			foreach(soundPreset p in presets.Presets)
			{
				if (p.myType == _type)
				{
					if (p.typeIndex == index)
					{
						break;
					}
				}
				i++;

			}

			// Replacement happens only when a default was found; i is the position found by the
			// loop above.
			if (selected != null)
			{
				presets.Presets[i] = selected;
			}
		}
		/// <summary>
		/// Rebuilds the whole working set from clones of every default, in the order the template
		/// defined them.
		/// </summary>
		public void setToDefault()
		{
			presets = new soundPresets();
			foreach (soundPreset p in defaultPresets.Presets)
			{
				presets.addPreset((soundPreset)p.Clone());
			}
		}
		/// <summary>
		/// Public entry for savePresets; it always overwrites the save file.
		/// </summary>
		public void savePresetsToFile()
		{
			savePresets();
		}
		/// <summary>
		/// The list returned depends on the runtime mode at call time. In SimMan mode a "NoChange"
		/// entry is put at the front once, and the Contains check stops repeated calls from adding
		/// it twice; the baby list gets no such entry. The live field is returned, so caller
		/// changes persist.
		/// </summary>
		public ArrayList getLungSounds()
		{
			if (RuntimeModeController.IsSimManMode())
			{
				if (lungSoundsMan == null)
				{
					lungSoundsMan = new ArrayList();
				}
				if (!lungSoundsMan.Contains("NoChange"))
				{
					lungSoundsMan.Insert(0, "NoChange");
				}
				return lungSoundsMan;
			}
			else
			{
				if (lungSoundsBaby == null)
				{
					lungSoundsBaby = new ArrayList();
				}
				return lungSoundsBaby;
			}
		}
		/// <summary>
		/// Creates an empty list when the template had no heart typefile block; returns the shared
		/// list, not a copy.
		/// </summary>
		public ArrayList getHeartSounds()
		{
			if (heartSounds == null)
			{
				heartSounds = new ArrayList();
			}
			return heartSounds;
		}
		/// <summary>
		/// Same pattern as the heart list: created empty on demand, shared with callers.
		/// </summary>
		public ArrayList getBowelSounds()
		{
			if (bowelSounds == null)
			{
				bowelSounds = new ArrayList();
			}
			return bowelSounds;
		}
		#endregion 

		/// <summary>
		/// Rereads the save file into the working set; if the file has gone, the working set is
		/// reset to the defaults instead.
		/// </summary>
		public void reloadSavePresets()
		{
			loadSavedPresets();
		}

		#region converter functions
		/// <summary>
		/// The getter has a side effect: while the flag is true, each read saves the presets to
		/// disk before returning.
		/// </summary>
		public bool SavedPresetFileOnSave
		{
			get 
			{
				if (savedPresetFileOnSave)
				{
					savePresets();
				}
				return savedPresetFileOnSave;
			}
			set
			{
				savedPresetFileOnSave = value;
			}
		}
		#endregion

		/// <summary>
		/// Reads a given file into a new soundPresets without touching the working set, applies the
		/// lung conversion, and returns null when the file does not exist.
		/// </summary>
		public soundPresets loadPresets(string fileName)
		{
			if (File.Exists(fileName))
			{
				XmlSerializer x = new XmlSerializer(typeof(soundPresets));
				TextReader t = new StreamReader(fileName);
				soundPresets p = (soundPresets)x.Deserialize(t);
				convertOldLungSoundPresets(p);
				t.Close();
				return p;
			}
			else
			{
				return null;
			}
		}
		#region private methods
		/// <summary>
		/// loads saved presets, or defaults if there is no saved file
		/// </summary>
		private void loadSavedPresets()
		{
			loadSavedPresets(saveFileName);
		}
		/// <summary>
		/// Like loadPresets, but the result replaces the working set, and a missing file resets to
		/// the defaults.
		/// </summary>
		private void loadSavedPresets(string fileName)
		{
			if (File.Exists(fileName))
			{
				XmlSerializer x = new XmlSerializer(typeof(soundPresets));
				TextReader t = new StreamReader(fileName);
				presets = (soundPresets)x.Deserialize(t);
				// Converting right after deserializing means no combined lungs preset stays in the
				// working set.
				convertOldLungSoundPresets(presets);
				t.Close();
			}
			else
			{
				setToDefault(); // if no file use standard values
			}
		}
		/// <summary>
		/// Resolves the save path again on each call, then serializes the whole working set,
		/// overwriting any existing file.
		/// </summary>
		private void savePresets()
		{
			saveFileName = FolderManager.get().getSoundPresetFileInfo(false).FullName;
			XmlSerializer x = new XmlSerializer(typeof(soundPresets));
			TextWriter t = new StreamWriter(saveFileName);
			x.Serialize(t, presets);
			t.Close();
		}
		/// <summary>
		/// Streams the template with XmlReader and builds presets with a small state machine. A
		/// header id starts a preset of one kind and sets state. Field ids fill it from the
		/// "default" attribute. The kind's last volume field adds it to defaultPresets and resets
		/// state to None. Typefile blocks read while a kind is active fill that kind's sound-name
		/// list.
		/// </summary>
		private void loadDefaultData()
		{
			xmlState state = xmlState.Heart;
			// Starts at None so typefile blocks and field ids are ignored until a preset header
			// has been seen.
			state = xmlState.None;
			string path = FolderManager.get().getZalrevelSuppliedProfilesDirectory();
			char c = Path.DirectorySeparatorChar;
			FileInfo fileInfo = new FileInfo(path+c+defaultFile);
			// A missing template is fatal; the FileNotFoundException carries the full path.
			if (!fileInfo.Exists)
			{
				throw new FileNotFoundException("Default data file for body sounds presets" +
					" not found. Not able to recover from this problem."+
					" Application will now save and exit.\n\n"+
					"Please reinstall the application.", fileInfo.FullName);
			}

			// IgnoreWhitespace keeps whitespace-only nodes out of the reader, so the Text nodes
			// gathered in the typefile loops carry real content.
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.CheckCharacters = true;
			settings.IgnoreWhitespace = true;
			settings.CloseInput = true;

			FileStream fs = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read);
			XmlReader r = XmlReader.Create(fs, settings);

			soundPreset p = null;
			// read presets from file to arrays
		
			try
			{
				while (r.Read())
				{
					if (r.NodeType == XmlNodeType.Element)
					{
						// A typefile element lists the selectable sound files for the preset kind
						// that is active at that moment; with state None it is skipped.
						if (r.Name == soundPresetManager.typeFile)
						{
							if (state != xmlState.None)
							{
								switch (state)
								{
									case xmlState.Heart:
										#region heartSounds
										// Only the first heart typefile block is collected; when
										// the list already exists, the block's text nodes pass
										// through the outer loop, where they match nothing.
										if (heartSounds == null)
										{
											heartSounds = new ArrayList();
											// Reads up to the closing typefile element and gathers
											// each Text node; the outer r.Read then continues
											// after it.
											while (!((r.Name == soundPresetManager.typeFile) && (r.NodeType == XmlNodeType.EndElement)))
											{
												if (r.NodeType == XmlNodeType.Text)
												{
													heartSounds.Add(r.Value);
												}
												r.Read();
											}
										}
										break;
										#endregion
									// All three lung kinds fill the same list, chosen by the
									// runtime mode at load time, so only one of the two lung lists
									// is filled from the template.
									case xmlState.Lungs:
									case xmlState.LeftLung:
									case xmlState.RightLung:
										#region lungSounds
										if (RuntimeModeController.IsSimManMode())
										{
											if (lungSoundsMan == null)
											{
												lungSoundsMan = new ArrayList();
												while (!((r.Name == soundPresetManager.typeFile) &&
														(r.NodeType == XmlNodeType.EndElement)))
												{
													if (r.NodeType == XmlNodeType.Text)
													{
														lungSoundsMan.Add(r.Value);
													}
													r.Read();
												}
											}
										}
										else
										{
											if (lungSoundsBaby == null)
											{
												lungSoundsBaby = new ArrayList();
												while (!((r.Name == soundPresetManager.typeFile) &&
														(r.NodeType == XmlNodeType.EndElement)))
												{
													if (r.NodeType == XmlNodeType.Text)
													{
														lungSoundsBaby.Add(r.Value);
													}
													r.Read();
												}
											}
										}
										break;
										#endregion
									case xmlState.Bowel:
										#region bowelSounds
										if (bowelSounds == null)
										{
											bowelSounds = new ArrayList();
											while (!((r.Name == soundPresetManager.typeFile) &&
													(r.NodeType == XmlNodeType.EndElement)))
											{
												if (r.NodeType == XmlNodeType.Text)
												{
													bowelSounds.Add(r.Value);
												}
												r.Read();
											}
										}
										break;
										#endregion
								}
							}
						}
					}
					// Every node with attributes is tested, including typefile elements. An id
					// matches when it equals its pattern with X replaced by that kind's count plus
					// one. Example: after two heart presets have been added, HeartCount is 2, so
					// the next header must be "heartPreset3Name" and its fields use 3 as well.
					if (r.HasAttributes)
					{
						string a = r.GetAttribute("id");
						// A heart header is checked before any state test, so it begins a new
						// heart preset even in the middle of another one.
						if (a == heartPresetName.Replace("X", (defaultPresets.HeartCount + 1).ToString()))
						{
							p = new soundPresetHeart(r.GetAttribute("default"));
							state = xmlState.Heart;
						}
						else
							if (state == xmlState.Heart)
							{
								// While state is Heart, only heart fields are tested; lung and
								// bowel headers are not seen until the mitral volume field
								// completes the heart preset.
								if (a == aorticPresetHeartAudio.Replace("X", (defaultPresets.HeartCount + 1).ToString()))
								{
									((soundPresetHeart)p).AorticArea = r.GetAttribute("default");
								}
								else
									if (a == volumeAorticPresetHeartAudio.Replace("X", (defaultPresets.HeartCount + 1).ToString()))
									{
										((soundPresetHeart)p).aorticVolume = Convert.ToInt32(r.GetAttribute("default"));
									}
									else
										if (a == pulmonaryPresetHeartAudio.Replace("X", (defaultPresets.HeartCount + 1).ToString()))
										{
											((soundPresetHeart)p).PulmonaryArea = r.GetAttribute("default");
										}
										else
											if (a == volumePulmonaryPresetHeartAudio.Replace("X", (defaultPresets.HeartCount + 1).ToString()))
											{
												((soundPresetHeart)p).pulmonaryVolume = Convert.ToInt32(r.GetAttribute("default"));
											}
											else
												if (a == tricuspidPresetHeartAudio.Replace("X", (defaultPresets.HeartCount + 1).ToString()))
												{
													((soundPresetHeart)p).tricuspidArea = r.GetAttribute("default");
												}
												else
													if (a == volumeTricuspidPresetHeartAudio.Replace("X", (defaultPresets.HeartCount + 1).ToString()))
													{
														((soundPresetHeart)p).tricuspidVolume = Convert.ToInt32(r.GetAttribute("default"));
													}
													else
														if (a == mitralPresetHeartAudio.Replace("X", (defaultPresets.HeartCount + 1).ToString()))
														{
															((soundPresetHeart)p).mitralArea = r.GetAttribute("default");
														}
														else
															if (a == volumeMitralPresetHeartAudio.Replace("X", (defaultPresets.HeartCount + 1).ToString()))
															{
																((soundPresetHeart)p).mitralVolume = Convert.ToInt32(r.GetAttribute("default"));
																// This last heart field adds the preset and resets
																// state. HeartCount + 1 gives the ordinal for the
																// next set of heart ids, and any later field of this
																// preset is ignored.
																defaultPresets.addPreset(p);
																state = xmlState.None;
															}
							}
							else
								if (a == lungsPresetName.Replace("X", (defaultPresets.LungsCount + 1).ToString()))
								{
									// Lung headers are tested only when state is not Heart; the
									// combined lungs kind uses LungsCount for its ordinal.
									p = new soundPresetLungs(r.GetAttribute("default"));
									state = xmlState.Lungs;
								}
								else
									if (a == leftLungPresetName.Replace("X", (defaultPresets.LeftLungCount + 1).ToString()))
									{
										p = new soundPresetLeftLung(r.GetAttribute("default"));
										state = xmlState.LeftLung;
									}
									else
										if (a == rightLungPresetName.Replace("X", (defaultPresets.RightLungCount + 1).ToString()))
										{
											p = new soundPresetRightLung(r.GetAttribute("default"));
											state = xmlState.RightLung;
										}
										else
											if (state == xmlState.Lungs)
											{
												// The combined lungs preset has ten lobe fields plus
												// volumes; its left lower posterior volume field
												// completes it.
												if (a == rightUpperLobeAnteriorPresetLungsAudio.Replace("X", (defaultPresets.LungsCount + 1).ToString()))
												{
													((soundPresetLungs)p).rightUpperLobeAnteriorPresetLungsAudio = r.GetAttribute("default");
												}
												else
													if (a == rightUpperLobeAnteriorPresetVolumeLungsAudio.Replace("X", (defaultPresets.LungsCount + 1).ToString()))
													{
														((soundPresetLungs)p).rightUpperLobeAnteriorPresetVolumeLungsAudio = Convert.ToInt32(r.GetAttribute("default"));
													}
													else
														if (a == rightMiddleLobeAnteriorPresetLungsAudio.Replace("X", (defaultPresets.LungsCount + 1).ToString()))
														{
															((soundPresetLungs)p).rightMiddleLobeAnteriorPresetLungsAudio = r.GetAttribute("default");
														}
														else
															if (a == rightMiddleLobeAnteriorPresetVolumeLungsAudio.Replace("X", (defaultPresets.LungsCount + 1).ToString()))
															{
																((soundPresetLungs)p).rightMiddleLobeAnteriorPresetVolumeLungsAudio = Convert.ToInt32(r.GetAttribute("default"));
															}
															else
																if (a == rightLowerLobeAnteriorPresetLungsAudio.Replace("X", (defaultPresets.LungsCount + 1).ToString()))
																{
																	((soundPresetLungs)p).rightLowerLobeAnteriorPresetLungsAudio = r.GetAttribute("default");
																}
																else
																	if (a == rightLowerLobeAnteriorPresetVolumeLungsAudio.Replace("X", (defaultPresets.LungsCount + 1).ToString()))
																	{
																		((soundPresetLungs)p).rightLowerLobeAnteriorPresetVolumeLungsAudio = Convert.ToInt32(r.GetAttribute("default"));
																	}
																	else
																		if (a == leftUpperLobeAnteriorPresetLungsAudio.Replace("X", (defaultPresets.LungsCount + 1).ToString()))
																		{
																			((soundPresetLungs)p).leftUpperLobeAnteriorPresetLungsAudio = r.GetAttribute("default");
																		}
																		else
																			if (a == leftUpperLobeAnteriorPresetVolumeLungsAudio.Replace("X", (defaultPresets.LungsCount + 1).ToString()))
																			{
																				((soundPresetLungs)p).leftUpperLobeAnteriorPresetVolumeLungsAudio = Convert.ToInt32(r.GetAttribute("default"));
																			}
																			else
																				if (a == leftLowerLobeAnteriorPresetLungsAudio.Replace("X", (defaultPresets.LungsCount + 1).ToString()))
																				{
																					((soundPresetLungs)p).leftLowerLobeAnteriorPresetLungsAudio = r.GetAttribute("default");
																				}
																				else
																					if (a == leftLowerLobeAnteriorPresetVolumeLungsAudio.Replace("X", (defaultPresets.LungsCount + 1).ToString()))
																					{
																						((soundPresetLungs)p).leftLowerLobeAnteriorPresetVolumeLungsAudio = Convert.ToInt32(r.GetAttribute("default"));
																					}
																					else
																						if (a == rightUpperLobePosteriorPresetLungsAudio.Replace("X", (defaultPresets.LungsCount + 1).ToString()))
																						{
																							((soundPresetLungs)p).rightUpperLobePosteriorPresetLungsAudio = r.GetAttribute("default");
																						}
																						else
																							if (a == rightUpperLobePosteriorPresetVolumeLungsAudio.Replace("X", (defaultPresets.LungsCount + 1).ToString()))
																							{
																								((soundPresetLungs)p).rightUpperLobePosteriorPresetVolumeLungsAudio = Convert.ToInt32(r.GetAttribute("default"));
																							}
																							else
																								if (a == rightLowerLobePosteriorPresetLungsAudio.Replace("X", (defaultPresets.LungsCount + 1).ToString()))
																								{
																									((soundPresetLungs)p).rightLowerLobePosteriorPresetLungsAudio = r.GetAttribute("default");
																								}
																								else
																									if (a == rightLowerLobePosteriorPresetVolumeLungsAudio.Replace("X", (defaultPresets.LungsCount + 1).ToString()))
																									{
																										((soundPresetLungs)p).rightLowerLobePosteriorPresetVolumeLungsAudio = Convert.ToInt32(r.GetAttribute("default"));
																									}
																									else
																										if (a == leftUpperLobePosteriorPresetLungsAudio.Replace("X", (defaultPresets.LungsCount + 1).ToString()))
																										{
																											((soundPresetLungs)p).leftUpperLobePosteriorPresetLungsAudio = r.GetAttribute("default");
																										}
																										else
																											if (a == leftUpperLobePosteriorPresetVolumeLungsAudio.Replace("X", (defaultPresets.LungsCount + 1).ToString()))
																											{
																												((soundPresetLungs)p).leftUpperLobePosteriorPresetVolumeLungsAudio = Convert.ToInt32(r.GetAttribute("default"));
																											}
																											else
																												if (a == leftLowerLobePosteriorPresetLungsAudio.Replace("X", (defaultPresets.LungsCount + 1).ToString()))
																												{
																													((soundPresetLungs)p).leftLowerLobePosteriorPresetLungsAudio = r.GetAttribute("default");
																												}
																												else
																													if (a == leftLowerLobePosteriorPresetVolumeLungsAudio.Replace("X", (defaultPresets.LungsCount + 1).ToString()))
																													{
																														((soundPresetLungs)p).leftLowerLobePosteriorPresetVolumeLungsAudio = Convert.ToInt32(r.GetAttribute("default"));
																														// Completes the combined lungs preset; the next
																														// combined header must use LungsCount + 1.
																														defaultPresets.addPreset(p);
																														state = xmlState.None;
																													}
											}
											else
												if (state == xmlState.LeftLung)
												{
													// Left lung presets reuse the left-lobe id patterns
													// but number them from LeftLungCount. Example: the
													// third left lung preset's ids use 3, whatever the
													// number of combined presets.
													if(a == leftUpperLobeAnteriorPresetLungsAudio.Replace("X", (defaultPresets.LeftLungCount + 1).ToString()))
													{
														((soundPresetLeftLung)(p)).leftUpperLobeAnteriorPresetLungsAudio = r.GetAttribute("default");
													}
													else if(a == leftUpperLobeAnteriorPresetVolumeLungsAudio.Replace("X", (defaultPresets.LeftLungCount + 1).ToString()))
													{
														((soundPresetLeftLung)(p)).leftUpperLobeAnteriorPresetVolumeLungsAudio = Convert.ToInt32(r.GetAttribute("default"));
													}
													else if(a == leftLowerLobeAnteriorPresetLungsAudio.Replace("X", (defaultPresets.LeftLungCount + 1).ToString()))
													{
														((soundPresetLeftLung)(p)).leftLowerLobeAnteriorPresetLungsAudio = r.GetAttribute("default");
													}
													else if(a == leftLowerLobeAnteriorPresetVolumeLungsAudio.Replace("X", (defaultPresets.LeftLungCount + 1).ToString()))
													{
														((soundPresetLeftLung)p).leftLowerLobeAnteriorPresetVolumeLungsAudio = Convert.ToInt32(r.GetAttribute("default"));
													}
													else if (a == leftUpperLobePosteriorPresetLungsAudio.Replace("X", (defaultPresets.LeftLungCount + 1).ToString()))
													{
														((soundPresetLeftLung)p).leftUpperLobePosteriorPresetLungsAudio = r.GetAttribute("default");
													}
													else if (a == leftUpperLobePosteriorPresetVolumeLungsAudio.Replace("X", (defaultPresets.LeftLungCount + 1).ToString()))
													{
														((soundPresetLeftLung)p).leftUpperLobePosteriorPresetVolumeLungsAudio = Convert.ToInt32(r.GetAttribute("default"));
													}
													else if (a == leftLowerLobePosteriorPresetLungsAudio.Replace("X", (defaultPresets.LeftLungCount + 1).ToString()))
													{
														((soundPresetLeftLung)p).leftLowerLobePosteriorPresetLungsAudio = r.GetAttribute("default");
													}
													else if (a == leftLowerLobePosteriorPresetVolumeLungsAudio.Replace("X", (defaultPresets.LeftLungCount + 1).ToString()))
													{
														((soundPresetLeftLung)p).leftLowerLobePosteriorPresetVolumeLungsAudio = Convert.ToInt32(r.GetAttribute("default"));
														// The left lower posterior volume completes a left
														// lung preset, as it does for combined lungs.
														defaultPresets.addPreset(p);
														state = xmlState.None;
													}
												}
												else
													if (state == xmlState.RightLung)
													{
														// Right lung presets use the right-lobe patterns
														// numbered from RightLungCount; there are three
														// anterior lobes but only upper and lower posterior
														// ones.
														if(a == rightUpperLobeAnteriorPresetLungsAudio.Replace("X", (defaultPresets.RightLungCount + 1).ToString()))
														{
															((soundPresetRightLung)p).rightUpperLobeAnteriorPresetLungsAudio = r.GetAttribute("default");
														}
														else if(a == rightUpperLobeAnteriorPresetVolumeLungsAudio.Replace("X", (defaultPresets.RightLungCount + 1).ToString()))
														{
															((soundPresetRightLung)p).rightUpperLobeAnteriorPresetVolumeLungsAudio = Convert.ToInt32(r.GetAttribute("default"));
														}
														else if(a == rightMiddleLobeAnteriorPresetLungsAudio.Replace("X", (defaultPresets.RightLungCount + 1).ToString()))
														{
															((soundPresetRightLung)p).rightMiddleLobeAnteriorPresetLungsAudio = r.GetAttribute("default");
														}
														else if(a == rightMiddleLobeAnteriorPresetVolumeLungsAudio.Replace("X", (defaultPresets.RightLungCount + 1).ToString()))
														{
															((soundPresetRightLung)p).rightMiddleLobeAnteriorPresetVolumeLungsAudio = Convert.ToInt32(r.GetAttribute("default"));
														}
														else if(a == rightLowerLobeAnteriorPresetLungsAudio.Replace("X", (defaultPresets.RightLungCount + 1).ToString()))
														{
															((soundPresetRightLung)p).rightLowerLobeAnteriorPresetLungsAudio = r.GetAttribute("default");
														}
														else if(a == rightLowerLobeAnteriorPresetVolumeLungsAudio.Replace("X", (defaultPresets.RightLungCount + 1).ToString()))
														{
															((soundPresetRightLung)p).rightLowerLobeAnteriorPresetVolumeLungsAudio = Convert.ToInt32(r.GetAttribute("default"));
														}
														else if (a == rightUpperLobePosteriorPresetLungsAudio.Replace("X", (defaultPresets.RightLungCount + 1).ToString()))
														{
															((soundPresetRightLung)p).rightUpperLobePosteriorPresetLungsAudio = r.GetAttribute("default");
														}
														else if (a == rightUpperLobePosteriorPresetVolumeLungsAudio.Replace("X", (defaultPresets.RightLungCount + 1).ToString()))
														{
															((soundPresetRightLung)p).rightUpperLobePosteriorPresetVolumeLungsAudio = Convert.ToInt32(r.GetAttribute("default"));
														}
														else if (a == rightLowerLobePosteriorPresetLungsAudio.Replace("X", (defaultPresets.RightLungCount + 1).ToString()))
														{
															((soundPresetRightLung)p).rightLowerLobePosteriorPresetLungsAudio = r.GetAttribute("default");
														}
														else if (a == rightLowerLobePosteriorPresetVolumeLungsAudio.Replace("X", (defaultPresets.RightLungCount + 1).ToString()))
														{
															((soundPresetRightLung)p).rightLowerLobePosteriorPresetVolumeLungsAudio = Convert.ToInt32(r.GetAttribute("default"));
															// The right lower posterior volume completes a right
															// lung preset.
															defaultPresets.addPreset(p);
															state = xmlState.None;
														}
													}
													else
														if (a == bowelPresetName.Replace("X", (defaultPresets.BowelCount + 1).ToString()))
														{
															// A bowel header is reached only when state is None
															// or Bowel, because each of the other kinds takes an
															// earlier branch.
															p = new soundPresetBowel(r.GetAttribute("default"));
															state = xmlState.Bowel;
														}
														else
															if (state == xmlState.Bowel)
															{
																// Bowel presets have one sound and one volume; the
																// volume field completes them.
																if (a == soundPresetBowelAudio.Replace("X", (defaultPresets.BowelCount + 1).ToString()))
																{
																	((soundPresetBowel)p).Bowel = r.GetAttribute("default");
																}
																else
																	if (a == volumePresetBowelAudio.Replace("X", (defaultPresets.BowelCount + 1).ToString()))
																	{
																		((soundPresetBowel)p).BowelVolume = Convert.ToInt32(r.GetAttribute("default"));
																		// Completes the bowel preset; the next bowel ids use
																		// BowelCount + 1.
																		defaultPresets.addPreset(p);
																		state = xmlState.None;
																	}
															}
					
					}
				}

			}
			catch (Exception e2)
			{
				// The stream is closed before rethrowing. Any failure in the loop, such as a bad
				// cast of p or a volume text Convert.ToInt32 rejects, surfaces as an XmlException
				// with the cause as inner exception.
				fs.Close();
				throw new XmlException("XML parsing error. The layout of the source file " +
					"'" + fileInfo.Name + "' has probably changed drastically.", e2);
			}

			fs.Close();
		}

		/// <summary>
		/// Replaces each combined lungs preset with a left and a right lung preset. New presets and
		/// those to remove are gathered first and applied after the loop, so the collection is not
		/// changed while it is being enumerated.
		/// </summary>
		void convertOldLungSoundPresets(soundPresets presets)
		{
			ArrayList newPresets = new ArrayList();
			ArrayList toBeRemoved = new ArrayList();
			if (presets.LungsCount > 0)
			{
				foreach (soundPreset preset in presets.Presets)
				{
					if (preset is soundPresetLungs)
					{
						soundPresetLungs oldPreset = (soundPresetLungs)preset;
						soundPresetLeftLung newLeftLungPreset;
						soundPresetRightLung newRightLungPreset;
						convertOldLungSoundPreset(oldPreset, out newLeftLungPreset, out newRightLungPreset);
						newPresets.Add(newLeftLungPreset);
						newPresets.Add(newRightLungPreset);
						toBeRemoved.Add(oldPreset);
					}
				}
			}

			// Name clashes are checked against every preset of the same type, including ones added
			// in earlier passes. A clash gets one "_Modified" suffix, and the new name is not
			// checked again.
			foreach (soundPreset newPreset in newPresets)
			{
				soundPreset found = null;
				foreach (soundPreset presetFromFile in presets.Presets)
				{
					if ((newPreset.Name == presetFromFile.Name) && (newPreset.myType == presetFromFile.myType))
					{
						found = presetFromFile;
					}
				}
				if (found == null)
				{
					presets.addPreset(newPreset); // No conflict, just add it
				}
				else
				{
					newPreset.Name += "_Modified";
					presets.addPreset(newPreset); // Conflict, add it with new name, "Modified" is added.
				}
			}

			// Removal comes after the additions, so the clash checks above could still see the old
			// combined presets.
			foreach (soundPresetLungs preset in toBeRemoved)
			{
				presets.removePreset(preset);
			}

			// Sorting restores the order after appending.
			presets.Presets.Sort();
		}
		/// <summary>
		/// Splits a combined preset into left and right halves. Example: "Left: Normal Right:
		/// Wheeze" splits on both markers into " Normal " and " Wheeze", trimmed to "Normal" and
		/// "Wheeze". When either marker is absent, both halves keep the full original name.
		/// </summary>
		void convertOldLungSoundPreset(soundPresetLungs oldPreset, out soundPresetLeftLung left, out soundPresetRightLung right)
		{
			string leftName = oldPreset.Name;
			string rightName = oldPreset.Name;
			if (oldPreset.Name.Contains("Left:") && oldPreset.Name.Contains("Right:"))
			{
				string[] splitName = new string[] { "Left:", "Right:" };
				string[] parts = oldPreset.Name.Split(splitName, 4, StringSplitOptions.RemoveEmptyEntries);
				string l = parts[0];
				string r = parts[1];
				leftName = l.Trim();
				rightName = r.Trim();
			}
			// The left preset takes the four left lobe sounds and their volumes.
			left = new soundPresetLeftLung(leftName);
			left.LeftLowerLobeAnteriorPresetLungsAudio = oldPreset.LeftLowerLobeAnteriorPresetLungsAudio;
			left.LeftLowerLobeAnteriorPresetVolumeLungsAudio = oldPreset.LeftLowerLobeAnteriorPresetVolumeLungsAudio;
			left.LeftLowerLobePosteriorPresetLungsAudio = oldPreset.LeftLowerLobePosteriorPresetLungsAudio;
			left.LeftLowerLobePosteriorPresetVolumeLungsAudio = oldPreset.LeftLowerLobePosteriorPresetVolumeLungsAudio;
			left.LeftUpperLobeAnteriorPresetLungsAudio = oldPreset.LeftUpperLobeAnteriorPresetLungsAudio;
			left.LeftUpperLobeAnteriorPresetVolumeLungsAudio = oldPreset.leftUpperLobeAnteriorPresetVolumeLungsAudio;
			left.LeftUpperLobePosteriorPresetLungsAudio = oldPreset.LeftUpperLobePosteriorPresetLungsAudio;
			left.LeftUpperLobePosteriorPresetVolumeLungsAudio = oldPreset.LeftUpperLobePosteriorPresetVolumeLungsAudio;

			// The right preset takes the five right lobe sounds (three anterior, two posterior)
			// and their volumes.
			right = new soundPresetRightLung(rightName);
			right.RightLowerLobeAnteriorPresetLungsAudio = oldPreset.RightLowerLobeAnteriorPresetLungsAudio;
			right.RightLowerLobeAnteriorPresetVolumeLungsAudio = oldPreset.RightLowerLobeAnteriorPresetVolumeLungsAudio;
			right.RightLowerLobePosteriorPresetLungsAudio = oldPreset.RightLowerLobePosteriorPresetLungsAudio;
			right.RightLowerLobePosteriorPresetVolumeLungsAudio = oldPreset.RightLowerLobePosteriorPresetVolumeLungsAudio;
			right.RightMiddleLobeAnteriorPresetLungsAudio = oldPreset.RightMiddleLobeAnteriorPresetLungsAudio;
			right.RightMiddleLobeAnteriorPresetVolumeLungsAudio = oldPreset.RightMiddleLobeAnteriorPresetVolumeLungsAudio;
			right.RightUpperLobeAnteriorPresetLungsAudio = oldPreset.RightUpperLobeAnteriorPresetLungsAudio;
			right.RightUpperLobeAnteriorPresetVolumeLungsAudio = oldPreset.RightUpperLobeAnteriorPresetVolumeLungsAudio;
			right.RightUpperLobePosteriorPresetLungsAudio = oldPreset.RightUpperLobePosteriorPresetLungsAudio;
			right.RightUpperLobePosteriorPresetVolumeLungsAudio = oldPreset.RightUpperLobePosteriorPresetVolumeLungsAudio;
		}
		#endregion
		#region constants
		// heart sounds
		private const string heartPresetName = "heartPresetXName";
		/// <summary>
		/// In each id pattern the X is replaced by the preset ordinal; for the second heart preset
		/// this one becomes "aorticPreset2HeartAudio".
		/// </summary>
		private const string aorticPresetHeartAudio = "aorticPresetXHeartAudio";
		private const string volumeAorticPresetHeartAudio = "volumeAorticPresetXHeartAudio";
		private const string pulmonaryPresetHeartAudio = "pulmonaryPresetXHeartAudio";
		private const string volumePulmonaryPresetHeartAudio = "volumePulmonaryPresetXHeartAudio";
		private const string tricuspidPresetHeartAudio = "tricuspidPresetXHeartAudio";
		private const string volumeTricuspidPresetHeartAudio = "volumeTricuspidPresetXHeartAudio";
		private const string mitralPresetHeartAudio = "mitralPresetXHeartAudio";
		private const string volumeMitralPresetHeartAudio = "volumeMitralPresetXHeartAudio";
		// lung sounds
		private const string lungsPresetName = "lungsPresetXName";
		private const string leftLungPresetName = "leftLungPresetXName";
		private const string rightLungPresetName = "rightLungPresetXName";
		/// <summary>
		/// The lobe patterns serve combined, left and right lung presets alike; the ordinal comes
		/// from the count of whichever kind is being built.
		/// </summary>
		private const string rightUpperLobeAnteriorPresetLungsAudio = "rightUpperLobeAnteriorPresetXLungsAudio";
		private const string rightUpperLobeAnteriorPresetVolumeLungsAudio = "rightUpperLobeAnteriorPresetXVolumeLungsAudio";
		private const string rightMiddleLobeAnteriorPresetLungsAudio = "rightMiddleLobeAnteriorPresetXLungsAudio";
		private const string rightMiddleLobeAnteriorPresetVolumeLungsAudio = "rightMiddleLobeAnteriorPresetXVolumeLungsAudio";
		private const string rightLowerLobeAnteriorPresetLungsAudio = "rightLowerLobeAnteriorPresetXLungsAudio";
		private const string rightLowerLobeAnteriorPresetVolumeLungsAudio = "rightLowerLobeAnteriorPresetXVolumeLungsAudio";
		private const string leftUpperLobeAnteriorPresetLungsAudio = "leftUpperLobeAnteriorPresetXLungsAudio";
		private const string leftUpperLobeAnteriorPresetVolumeLungsAudio = "leftUpperLobeAnteriorPresetXVolumeLungsAudio";
		private const string leftLowerLobeAnteriorPresetLungsAudio = "leftLowerLobeAnteriorPresetXLungsAudio";
		private const string leftLowerLobeAnteriorPresetVolumeLungsAudio = "leftLowerLobeAnteriorPresetXVolumeLungsAudio";
		private const string rightUpperLobePosteriorPresetLungsAudio = "rightUpperLobePosteriorPresetXLungsAudio";
		private const string rightUpperLobePosteriorPresetVolumeLungsAudio = "rightUpperLobePosteriorPresetXVolumeLungsAudio";
		private const string rightLowerLobePosteriorPresetLungsAudio = "rightLowerLobePosteriorPresetXLungsAudio";
		private const string rightLowerLobePosteriorPresetVolumeLungsAudio = "rightLowerLobePosteriorPresetXVolumeLungsAudio";
		private const string leftUpperLobePosteriorPresetLungsAudio = "leftUpperLobePosteriorPresetXLungsAudio";
		private const string leftUpperLobePosteriorPresetVolumeLungsAudio = "leftUpperLobePosteriorPresetXVolumeLungsAudio";
		private const string leftLowerLobePosteriorPresetLungsAudio = "leftLowerLobePosteriorPresetXLungsAudio";
		private const string leftLowerLobePosteriorPresetVolumeLungsAudio = "leftLowerLobePosteriorPresetXVolumeLungsAudio";
		// bowel sounds
		private const string bowelPresetName = "bowelPresetXName";
		/// <summary>
		/// The bowel sound and volume patterns are numbered from BowelCount.
		/// </summary>
		private const string soundPresetBowelAudio = "soundPresetXBowelAudio";
		private const string volumePresetBowelAudio = "volumePresetXBowelAudio";

		/// <summary>
		/// Tracks which preset kind loadDefaultData is filling; None means no preset is open, and
		/// fields and typefile blocks are then ignored.
		/// </summary>
		private enum xmlState
		{
			Heart,
			Lungs,
			LeftLung,
			RightLung,
			Bowel,
			None
		}

		// Shared
		private const string typeFile = "typefile";
		#endregion
	}
}
