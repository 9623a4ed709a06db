public partial class ElneNia : WelbeTixMIDlet
{
    /// <summary>
    /// Advances the brick pile screen's animation one frame. States 1, 2 and 6 run on
    /// sm_brickPileTimer, and states 3, 4 and 5 run on sm_brickPileTimer2. The path is: 0 sets up,
    /// 1 holds for 500 ms, and 2 counts the pending increase into the pile over 3000 ms. If the
    /// count crosses a milestone, 2 detours through 3, 4 and 5 and then returns. State 6 is the
    /// finished state. drawBrickPileScreen reads the fields set here, so this should run before
    /// drawing in the same frame.
    /// </summary>
    private static void updateBrickPileScreen(int a_deltaTime)
    {
        sm_brickPileHeader.logicUpdate(a_deltaTime);

        // The timers are advanced before the state logic, so a transition below already sees the
        // time that includes this frame.
        switch(sm_brickPileAnimationState)
        {
            case 1:
            case 2:
            case 6:
                sm_brickPileTimer += a_deltaTime;
                break;
                
            case 3:
            case 4:
            case 5:
                sm_brickPileTimer2 += a_deltaTime;
                break;
        }

        switch(sm_brickPileAnimationState)
        {
            // In the set-up state, the band values are set first. If the starting pile already
            // lies past the next milestone, the machine skips the count and goes straight to the
            // celebration in state 3.
            case 0:
                sm_brickPileAnimationState = 1;
                // Scale1 is the width of the current milestone band, and Scale2 is the progress
                // into it. For example, limits of 100 and 250 with a pile of 160 give 150 and 60.
                // MILESTONE_LIMITS must have an entry at sm_currentMilestone + 1.
                sm_brickPileScale1 = MILESTONE_LIMITS[sm_currentMilestone + 1] - MILESTONE_LIMITS[sm_currentMilestone];
                sm_brickPileScale2 = sm_currentBrickPile - MILESTONE_LIMITS[sm_currentMilestone];
                sm_brickPileTimer = 0;
                sm_milestoneText.setTitleBar(Toolkit.getText(MILESTONE_NAME_TIDS[sm_currentMilestone]), null, 1);
                sm_milestoneText.setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
                
                int tempBrickPile = sm_currentBrickPile;
                int newMilestoneIndex = getMilestoneIndex(tempBrickPile);
                
                if(newMilestoneIndex > sm_currentMilestone)
                {
                    sm_currentMilestone = newMilestoneIndex;
                    sm_lowerNumber = MILESTONE_LIMITS[newMilestoneIndex];
                    sm_brickPileAnimationState = 3;
                }
                break;

            case 1:
                // While holding, the pile is shown as the lower number and the whole pending
                // increase as the upper number.
                sm_lowerNumber = sm_currentBrickPile;
                sm_upperNumber = sm_brickPileIncrease;
                sm_brickPileScale1 = (MILESTONE_LIMITS[sm_currentMilestone + 1] - MILESTONE_LIMITS[sm_currentMilestone]);
                sm_brickPileScale2 = (sm_currentBrickPile - MILESTONE_LIMITS[sm_currentMilestone]);
                // After 500 ms the count starts with a fresh timer, so state 2's 3000 ms ramp
                // begins at zero.
                if(sm_brickPileTimer >= 500)
                {
                    sm_brickPileAnimationState = 2;
                    sm_brickPileTimer = 0;
                }
                break;

            case 2:
                // The added amount grows linearly with the timer, and the multiply comes before
                // the integer divide. For example, an increase of 90 at 1500 ms gives 45 added, so
                // upper reads 45 and lower reads pile + 45.
                sm_brickIncrease = sm_brickPileIncrease * sm_brickPileTimer / 3000;
                sm_upperNumber = sm_brickPileIncrease - sm_brickIncrease;
                sm_lowerNumber = sm_currentBrickPile + sm_brickIncrease;

                // The partial total is tested against the milestone table on each frame. The first
                // band crossed stops the count and starts the celebration.
                int tempBrickPile2 = sm_brickIncrease + sm_currentBrickPile;
                int newMilestoneIndex2 = getMilestoneIndex(tempBrickPile2);
                
                if(newMilestoneIndex2 > sm_currentMilestone)
                {
                    // sm_brickPileTimer is not reset here, and it does not advance in states 3 to
                    // 5. When state 5 returns to 2, the count resumes from the same point.
                    sm_currentMilestone = newMilestoneIndex2;
                    // The lower number is pinned to the milestone value that was reached, so the
                    // celebration shows the round limit rather than the overshoot.
                    sm_lowerNumber = MILESTONE_LIMITS[newMilestoneIndex2];
                    sm_brickPileAnimationState = 3;
                }
                else if(sm_brickPileTimer >= 3000)
                {
                    // This branch is reached only when no milestone was crossed on this frame. The
                    // increase is committed to the pile once, and then zeroed, so a later state 6
                    // frame cannot add it again.
                    sm_brickPileTimer = 0;
                    sm_brickPileAnimationState = 6;
                    
                    sm_currentBrickPile += sm_brickPileIncrease;
                    sm_brickPileIncrease = 0;
                }
                
                // Once in state 6 the increase already sits inside sm_currentBrickPile. The
                // partial amount is added only while the count is still running, so it is never
                // counted twice.
                if(sm_brickPileAnimationState == 6)
                {
                    sm_brickPileScale1 = (MILESTONE_LIMITS[sm_currentMilestone + 1] - MILESTONE_LIMITS[sm_currentMilestone]);
                    sm_brickPileScale2 = (sm_currentBrickPile - MILESTONE_LIMITS[sm_currentMilestone]);
                }
                else
                {
                    sm_brickPileScale1 = (MILESTONE_LIMITS[sm_currentMilestone + 1] - MILESTONE_LIMITS[sm_currentMilestone]);
                    sm_brickPileScale2 = ((sm_currentBrickPile + sm_brickIncrease) - MILESTONE_LIMITS[sm_currentMilestone]);
                }
                break;

            case 3:
                // States 4 and 5 clear the second timer on entry, and state 5 also clears it on
                // exit, so each celebration starts its hold from zero.
                if(sm_brickPileTimer2 >= BRICK_PILE_MILESTONE_HIT_TIME)
                {
                    sm_brickPileTimer2 = 0;
                    sm_brickPileAnimationState = 4;
                }
                break;

            // State 4 lasts 500 ms. During it, drawBrickPileScreen draws an extra copy of the
            // lower number with a rising alpha.
            case 4:
                if(sm_brickPileTimer2 >= 500)
                {
                    sm_brickPileTimer2 = 0;
                    sm_brickPileAnimationState = 5;
                }
                break;

            case 5:
                // After the 1000 ms slide, the image index moves to the next picture and the count
                // resumes in state 2. The title is rebuilt here because sm_currentMilestone was
                // already raised on entry to state 3.
                if(sm_brickPileTimer2 >= 1000)
                {
                    sm_brickPileTimer2 = 0;
                    sm_brickPileAnimationState = 2;
                    sm_brickPileImageIndex++;
                
                    sm_milestoneText.setTitleBar(Toolkit.getText(MILESTONE_NAME_TIDS[sm_currentMilestone]), null, 1);
                    sm_milestoneText.setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
                }
                break;

            // State 6 has no exit in this method. Each frame it keeps the final values: an empty
            // upper number and the full pile below.
            case 6:
                sm_upperNumber = 0;
                sm_lowerNumber = sm_currentBrickPile;
                sm_brickPileScale1 = (MILESTONE_LIMITS[sm_currentMilestone + 1] - MILESTONE_LIMITS[sm_currentMilestone]);
                sm_brickPileScale2 = (sm_currentBrickPile - MILESTONE_LIMITS[sm_currentMilestone]);
                break;
        }
        // The milestone text is updated after the state logic, so a title set on this frame is
        // laid out in the same update.
        sm_milestoneText.logicUpdate(a_deltaTime);
    }
    
    /// <summary>
    /// Draws the brick pile screen from the fields set by updateBrickPileScreen. The layers are, in
    /// order: background, white column, milestone image for the current state, the upper and lower
    /// numbers, header, celebration number, and milestone text on top.
    /// </summary>
    private static void drawBrickPileScreen(javax.microedition.lcdui.Graphics aGraphics)
    {
        int width = Toolkit.getScreenWidth();
        int height = Toolkit.getScreenHeight();
        int alpha = 256;
        
        MenuObject.drawCustomBackground(aGraphics);

        aGraphics.setColor(0xFFFFFF);
        // The white column is inset by one sixteenth of the width on each side. For example, a
        // width of 240 gives a 15 px margin and a 210 px wide column.
        int temp = width >> 4;
        aGraphics.fillRect(temp, 0, width - (temp*2), height);

        //Draw Milestone Image
        if(DRAW_MILESTONE_IMAGES)
        {
            // The shift binds more loosely than the subtraction, so this is (width - imageWidth) /
            // 2, which centres the image horizontally.
            int milestonex = width - VisualEngine.getMilestoneImageWidth() >> 1;
            // The image is centred vertically as if it were 125% of its height, which raises it.
            // For example, a height of 320 and an image of 160 give 60 instead of 80.
            int milestoney = ((height - VisualEngine.getMilestoneImageHeight() * 125 / 100) / 2);
            int size = 100;

            switch(sm_brickPileAnimationState)
            {
            case 0:
			case 1:
                VisualEngine.drawMilestoneImage(aGraphics, milestonex, milestoney, 
                    sm_brickPileScale2, sm_brickPileScale1, sm_brickPileImageIndex);
                // The alpha for the upper number falls from 768 to 256 over the 500 ms hold. It is
                // 768 at 0 ms, 512 at 250 ms and 256 at 500 ms. The large number is drawn with the
                // default alpha of 256 in every other state.
                alpha = 768 - ((sm_brickPileTimer * 512) / 500);
                break;

            case 3:
                // During the celebration, both progress arguments are equal, 100 and 100, instead
                // of the band values.
                VisualEngine.drawMilestoneImage(aGraphics, milestonex, milestoney, 
                    size, size, sm_brickPileImageIndex);
                break;

            case 4:
                VisualEngine.drawMilestoneImage(aGraphics, milestonex, milestoney, 
                    size, size, sm_brickPileImageIndex);
                break;

            case 5:
                // The offset grows from 0 to the full width over the 1000 ms slide. For example, a
                // width of 240 at 500 ms gives 120. The current image leaves to the left while the
                // next index enters from the right edge, with a progress of 0 out of 100.
                int offset = (width * sm_brickPileTimer2) / 1000;
                
                VisualEngine.drawMilestoneImage(aGraphics, milestonex - offset, milestoney, 
                    size, size, sm_brickPileImageIndex);
                    
                VisualEngine.drawMilestoneImage(aGraphics, milestonex + width - offset, milestoney, 
                    0, 100, sm_brickPileImageIndex + 1);
                break;

            case 2:
            case 6:
                VisualEngine.drawMilestoneImage(aGraphics, milestonex, milestoney, 
                    sm_brickPileScale2, sm_brickPileScale1, sm_brickPileImageIndex);
                break;
            }
        }

        //Draw string

        aGraphics.setColor(0x000000);
        
        // The numbers are clamped and the result is written back to the shared fields. The upper
        // number can go negative when the timer overshoots 3000 ms inside state 2. For example, an
        // increase of 90 at 3100 ms adds 93, so the upper number is -3 and is shown as 0.
        if(sm_upperNumber < 0)
            sm_upperNumber = 0;
            
        if(sm_lowerNumber < 0)
            sm_lowerNumber = 0;

        // The lower number sits at 75% of the height plus 2 px. The header is placed one
        // small-font line below it.
        int textposition = ((height * 75 / 100) + 2);

        // The large upper number is hidden once it reaches zero, which happens in state 6 and at
        // the end of the count.
        if(sm_upperNumber != 0)
            VisualEngine.drawScore(aGraphics, VisualEngine.sm_rectFontLarge, width, height/7, sm_upperNumber, alpha, false, true);
            
        VisualEngine.drawScore(aGraphics, VisualEngine.sm_rectFontSmall, width, textposition, sm_lowerNumber, 256, false, true);


        sm_brickPileHeader.doDraw(aGraphics, 0, textposition + VisualEngine.sm_rectFontSmall.getHeight());

        if(sm_brickPileAnimationState == 4)
        {
            // This alpha rises by 8 per ms from 256, because 512 + 3488 is 4000 spread over 500
            // ms. It reaches 2256 at 250 ms and 4256 at 500 ms.
            VisualEngine.drawScore(aGraphics, VisualEngine.sm_rectFontSmall, width, height * 4 / 5, sm_lowerNumber, 256 + (sm_brickPileTimer2 * (512+3488) / 500), false, true);
        }
        
        // The milestone text is drawn last, at the origin, so its title bar covers everything
        // beneath it.
        sm_milestoneText.doDraw(aGraphics, 0, 0);
    }
    
    /// <summary>
    /// Renders one frame. It records the start time, then draws the content for smGameState. After
    /// that come the overlays: the preview tag and the text box. The end time is then taken, the
    /// optional delay runs, and the heap, debugger and FPS overlays are drawn.
    /// </summary>
    public override void doDraw(javax.microedition.lcdui.Graphics aGraphics)
    {
        drawTime1 = java.lang.System.currentTimeMillis();
        
        if (Statics.EMPTY_STRING_DISPLAY)
            aGraphics.drawString((java.lang.String)"", 0, 0, javax.microedition.lcdui.Graphics.TOP|javax.microedition.lcdui.Graphics.LEFT);
        
        // While the extra loading bar is active, it replaces the whole frame. Returning early also
        // skips the timing, delay, debug and FPS steps for that frame.
        if (Statics.DRAW_ADDITIONAL_LOADING_BARS && ElneNia.smLoadingBarActive)
    {
            drawLoadingScreen(aGraphics);
            return;
        }


        int screenWidth  = Toolkit.getScreenWidth();
        int screenHeight = Toolkit.getScreenHeight();

        switch (ElneNia.smGameState)
    {
            // "Ingame"
            case 3: // STATE_GAME:
                VisualEngine.doDraw(aGraphics, Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
                if (ElneNia.sm_menuPauseTimer > 0)
        {
                    // The pause countdown shows the whole seconds left plus one, with the
                    // remainder added to the alpha. For example, 2500 ms shows 3 at alpha 756, and
                    // 999 ms shows 1 at alpha 1255.
                    int text = 1 + (ElneNia.sm_menuPauseTimer / 1000);
                    int id = ElneNia.sm_menuPauseTimer % 1000;
                    
                    aGraphics.setColor(0xFFFFFF);
                    // The large font's animation frame is set to the same value that is drawn.
                    VisualEngine.sm_rectFontLarge.setAnimationFrame(text);
                    int x = screenWidth >> 1;
                    int y = screenHeight >> 1;
                    VisualEngine.drawScore(aGraphics, VisualEngine.sm_rectFontLarge, x, y, text, 256 + id, false, true);
                }
                break;
            
            // "Stop"
            case 7: // STATE_STOP:
                if (Statics.USE_LOADING_BAR_FOR_RECORD_STORE)
        {
                    // A new MenuObject is made on each frame just to draw the loader. It uses the
                    // same smVars[1] percentage that drawLoadingScreen reads.
                    MenuObject loader = new MenuObject();
                    loader.drawLoadingScreen(aGraphics, null, ElneNia.smVars[1]);
                }
                break;

           // "High scores"
            case 5: // STATE_HIGH_SCORES:
                if (Statics.USE_HIGHSCORES && Statics.USE_HIGH_SCORE_MANAGER)
                    ElneNia.smHighScoreManager.doDraw(aGraphics);
                break;

            // "More Games"
            case 6: // STATE_MORE_GAMES
                // The More Games and Tell a Friend screens are drawn only when their feature flag
                // is on and the toolkit property is present. Otherwise the frame gets no base
                // content.
                if (Statics.USE_GMG_MULTI_LINK_FLOW && Toolkit.getToolkitProperty(5) != null)
        {
                    MenuObject.drawCustomBackground(aGraphics);
                    GetMoreGamesMultiLink.doDraw(aGraphics);
                }
                break;

            // "Tell a friend"
            case 4: // STATE_TELL_A_FRIEND:
                if (Statics.USE_TELL_A_FRIEND && Toolkit.getToolkitProperty(6) != null)
          TellAFriend.doDraw(aGraphics);
                break;

            // "Menu"
            case 1: // STATE_MENU:
                 // Menu 24 is drawn only by drawBrickPileScreen. Without USE_FULL_PLAYER_PROFILE,
                 // no menu is drawn for it.
                 if (ElneNia.smCurrentMenu == 24)
                 {
                     if(USE_FULL_PLAYER_PROFILE)
                        drawBrickPileScreen(aGraphics);
                 }
                 else
                 {
                     // Menus 16 and 29 share one composite layout. Menu 30 is drawn first, the
                     // achievement icon sits under it, and menu 31 is shifted right by two arrow
                     // widths. Menu 16 follows below, and a points total line goes at the bottom.
                     if(USE_ACHIEVEMENTS && (ElneNia.smCurrentMenu == 16 || ElneNia.smCurrentMenu == 29))
                     {
                        ElneNia.smMenu[30].doDraw(aGraphics, 0, 0);
                        int yPos = ElneNia.smMenu[30].getHeight();
                        // This is the vertical position for the icon and the arrows. It lies one
                        // heavy-font line below menu 30, raised by half the arrow height.
                        int ypospos = yPos + ElneNia.smHeavyFont.getHeight() - (ElneNia.smLeftArrowSmall.getHeight() / 2);
                        int page = (ElneNia.smCurrentMenu == 16) ? ElneNia.smAchievementMenuPage : ElneNia.smAfterSegmentAchievementMenuPage;
                        // The filled icon is shown when the current page's achievement state is
                        // above zero, and the empty icon otherwise.
                        SpriteObject sprite = (ElneNia.smAchievementState[page] > 0) ? smAchievement : smAchievementEmpty;
                        sprite.draw(aGraphics, Toolkit.getScreenWidth() / 2, ypospos);
                        ElneNia.smMenu[31].doDraw(aGraphics, 2 * ElneNia.smLeftArrowSmall.getWidth(), yPos);
                        
                        int textX = 0; int pivot = 0;
                        // Only menu 16 gets the page arrows and left-aligned text. Menu 29 has no
                        // arrows, and its text is right-aligned 8 px from the right edge.
                        if(ElneNia.smCurrentMenu == 16)
                        {
                            ElneNia.smLeftArrowSmall.draw(aGraphics, ElneNia.smLeftArrowSmall.getWidth(), ypospos);
                            ElneNia.smRightArrowSmall.draw(aGraphics, Toolkit.getScreenWidth() - ElneNia.smRightArrowSmall.getWidth(), ypospos);
                            textX = 8;
                            pivot = javax.microedition.lcdui.Graphics.LEFT;
                        }
                        else
                        {
                            textX = Toolkit.getScreenWidth() - 8;
                            pivot = javax.microedition.lcdui.Graphics.RIGHT;
                        }
                        
                        // Menu 16 is drawn just under menu 31, overlapping it by 4 px.
                        yPos += ElneNia.smMenu[31].getHeight() - 4;
                        ElneNia.smMenu[16].doDraw(aGraphics, 0, yPos);
                        
                        // The bottom anchor is placed at the middle of the soft key area, so the
                        // points line sits above the middle of that strip.
                        ElneNia.smHeavyFont.drawString(aGraphics, (java.lang.String)("" + currentAchievementPoints() + "/" + 1000) + Toolkit.getText(277), textX, Toolkit.getScreenHeight() - (Toolkit.getSoftKeyAreaHeight() / 2), javax.microedition.lcdui.Graphics.BOTTOM|pivot);

                    }
                    else if (ElneNia.smCurrentMenu == 11)
                    {
                        // Menu 11 is shifted right by one arrow width. Its arrows are drawn at
                        // mid-height, and the pivot X is used to set them against each screen
                        // edge.
                        ElneNia.smMenu[ElneNia.smCurrentMenu].doDraw(aGraphics, ElneNia.smRightArrowSmall.getWidth(), 0);
                        int heightMid = Toolkit.getScreenHeight() >> 1;
                        ElneNia.smLeftArrowSmall.draw(aGraphics, ElneNia.smLeftArrowSmall.getPivotX(), heightMid);
                        ElneNia.smRightArrowSmall.draw(aGraphics, Toolkit.getScreenWidth() - ElneNia.smRightArrowSmall.getWidth() + ElneNia.smRightArrowSmall.getPivotX(), heightMid);
                    }
                    else
                    {
                        ElneNia.smMenu[ElneNia.smCurrentMenu].doDraw(aGraphics, 0, 0);
                        
                        // The whole screen is filled white once over the menu just drawn. The flag
                        // is cleared first, so this lasts one frame. The clip is widened to the
                        // full screen before the fill, and the previous colour is restored
                        // afterwards.
                        if (Statics.FIX_LANGUAGE_MENU_GRAPHICAL_BUG && ElneNia.clearLangScreen)
                        {
                            ElneNia.clearLangScreen = false;
                             int oldColor = aGraphics.getColor();
                            aGraphics.setColor(0xFFFFFF);
                            aGraphics.setClip(0,0,Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
                            aGraphics.fillRect(0,0,Toolkit.getScreenWidth(),Toolkit.getScreenHeight());
                            aGraphics.setColor(oldColor);
                        }
                    }
                }

                // Custom content is drawn after.
                
                if (ElneNia.smCurrentMenu == 23)
                    drawHighscoreScreen(aGraphics);

                // The milestone screen is drawn over menu 17 only when USE_FULL_PLAYER_PROFILE is
                // on.
                if (ElneNia.smCurrentMenu == 17 && USE_FULL_PLAYER_PROFILE)
                {
                    drawMilestoneScreen(aGraphics);
                }
                break;

            // "Splash screen (intro)"
            case 2: // STATE_SPLASH:
                drawSplashScreen(aGraphics);
                break;

            // "Operator splash screen"
            case 11:
                drawOperatorSplashScreen(aGraphics);
                break;

            // "Game splash screen"
            case 10:
                drawGameSplashScreen(aGraphics);
                break;

            // "Introduction"
            case 9: // STATE_INTRO:
                if (Statics.USE_INTRO) drawIntro(aGraphics);
                else if (Statics.USE_LICENSE_MANAGER)
          ElneNia.smLicenseManager.doDraw(aGraphics);
                break;

            // "Licensing"
            case 8: // STATE_SPLASH_LICENSING:
                if (Statics.USE_LICENSE_MANAGER)
          ElneNia.smLicenseManager.doDraw(aGraphics);
                break;

            // "Loading"
            case 0: // STATE_LOADING:
                drawLoadingScreen(aGraphics);
                break;
        }

        if (Statics.PREVIEW)
        {
            // The preview tag is anchored at the bottom right, just above the soft key area.
            aGraphics.drawImage(ElneNia.smImagePreview, Toolkit.getScreenWidth()-ElneNia.smImagePreview.getWidth(), Toolkit.getScreenHeight()-Toolkit.getSoftKeyAreaHeight()-ElneNia.smImagePreview.getHeight(),  javax.microedition.lcdui.Graphics.LEFT | javax.microedition.lcdui.Graphics.TOP);
        }

        if (ElneNia.sm_showTextBox)
        {
            ElneNia.sm_textBox.doDraw(aGraphics, ElneNia.sm_textBoxX, ElneNia.sm_textBoxY);
        }

		// The draw time covers the frame content and overlays only. It is taken before the heap,
		// debugger and FPS drawing.
		drawTime2 = java.lang.System.currentTimeMillis();
		drawDifference = drawTime2-drawTime1;
		// The if statement has no braces, so it governs the whole try block. The sleep runs only
		// when the frame took under 35 ms and the flag is set. An interruption is ignored.
		if (   drawDifference < 35 && Statics.DELAY_ON_DRAW_LOOP)
			try
			{
				 java.lang.Thread.sleep(0);
			}
			catch ( java.lang.InterruptedException ie ){}

        if (ElneNia.DEBUG_MONITOR_HEAP)
        {
            // Garbage collection runs before the reading, so used memory reflects mostly live
            // objects. The value is shown as used bytes over total bytes.
            java.lang.System.gc();
            java.lang.Runtime runtime = java.lang.Runtime.getRuntime();
            long freememory = runtime.freeMemory();
            long totalmemory = runtime.totalMemory();
            
            java.lang.String data = (java.lang.String)("" + (totalmemory - freememory) + "/" + totalmemory);
            
            java.lang.System.gc();
            
            // The text is drawn white at four diagonal one-pixel offsets and then black on top,
            // which gives dark text with a light outline.
            aGraphics.setColor(0xFFFFFF);
            aGraphics.drawString(data, -1, -1, javax.microedition.lcdui.Graphics.LEFT | javax.microedition.lcdui.Graphics.TOP);
            aGraphics.drawString(data, -1, 1, javax.microedition.lcdui.Graphics.LEFT | javax.microedition.lcdui.Graphics.TOP);
            aGraphics.drawString(data, 1, -1, javax.microedition.lcdui.Graphics.LEFT | javax.microedition.lcdui.Graphics.TOP);
            aGraphics.drawString(data, 1, 1, javax.microedition.lcdui.Graphics.LEFT | javax.microedition.lcdui.Graphics.TOP);
            
            aGraphics.setColor(0x000000);
            aGraphics.drawString(data, 0, 0, javax.microedition.lcdui.Graphics.LEFT | javax.microedition.lcdui.Graphics.TOP);
        }
        
        if (Debugger.DEBUG)
        {
            Debugger.doDraw(aGraphics);
        }
        if (Statics.DRAW_FPS_METER)
        {
            // A zero interval is skipped to avoid dividing by zero. Rates of 200 fps and above are
            // not drawn.
            if ((drawTime2 - lastDrawTime) != 0)
            {
                int fps = (1000 / (int) (drawTime2 - lastDrawTime));
                
                if (fps < 200)
                {
                    // Each full bar stands for 10 fps and the last bar is one pixel per fps. For
                    // example, 40 ms gives 25 fps: two 10 px bars 11 px apart, then a 5 px bar at
                    // x = 27. The bars use whatever colour was last set.
                    int count = (fps / 10);
                    int countSpare = (fps % 10);
                    
                    int x = 5;
                    int y = 5;
                    int height = 5;
                    
                    for (int i=0; i<count; i++)
                    {
                        aGraphics.fillRect(x + i * 11, y, 10, height);
                    }
                    if (countSpare > 0)
                    {
                        aGraphics.fillRect(x + count * 11, y, countSpare, height);
                    }
                }
            }
            // The last draw time is refreshed on each frame, even when nothing was drawn, so the
            // next rate reflects one frame's interval.
            lastDrawTime = java.lang.System.currentTimeMillis();
        }
    }
    
    /// <summary>
    /// Draws a centred progress bar for smVars[1] percent. The bar's geometry is recomputed on each
    /// call and stored in shared static fields.
    /// </summary>
    public static void drawLoadingScreen(javax.microedition.lcdui.Graphics aGraphics)
    {
        if (Statics.SKIP_MANUAL_PAUSE_ON_LOADING)
            WelbeTixMIDlet.skipManualPause();
        
        // Width/height
        int width  = Toolkit.getScreenWidth();
        // The physical screen height is used here, unlike the other screens, so the bar is centred
        // on the whole display.
        int height = Toolkit.getPhysicalScreenHeight();
        // Loading bar size
        ElneNia.sm_loadingBarWidth  = width >> 1;
        // The bar is half the width and one thirty-second of the height, but at least 6 px. For
        // example, 240x320 gives a 120x10 bar at left 60 and top 155.
        ElneNia.sm_loadingBarHeight = java.lang.Math.max((height >> 5), 6);
        // Loading bar placement
        ElneNia.sm_loadingBarLeft = ((width  - ElneNia.sm_loadingBarWidth) >> 1);
        ElneNia.sm_loadingBarTop  = ((height - ElneNia.sm_loadingBarHeight) >> 1);

        // Colors
        int colorBG, colorFG;

        // Special case when drawing fullscreen load screen
        if (ElneNia.smLoadingScreen == 0 && !ElneNia.smLoadingBarActive)
    {
            // A fullscreen load with no extra bar active uses black on white. Otherwise the
            // palette shown below is used.
            colorBG = 0xFFFFFF;
            colorFG = 0x000000;
        }
        else
    {
            colorBG = 0x00BAEB;
            colorFG = 0xFFFFFF;
        }

        // Clear screen with background color
        aGraphics.setColor(colorBG);
        aGraphics.fillRect(0, 0, width, height);
        
        // Set foreground color
        aGraphics.setColor(colorFG);
        aGraphics.fillRect(ElneNia.sm_loadingBarLeft, ElneNia.sm_loadingBarTop, ElneNia.sm_loadingBarWidth, ElneNia.sm_loadingBarHeight);
        
        // Make inner border
        aGraphics.setColor(colorBG);
        // The outer fill, the background inset of 1 px and the foreground inset of 2 px give a
        // one-pixel frame with a one-pixel gap around the fill.
        aGraphics.fillRect(ElneNia.sm_loadingBarLeft + 1, ElneNia.sm_loadingBarTop + 1, ElneNia.sm_loadingBarWidth - 2, ElneNia.sm_loadingBarHeight - 2);

        aGraphics.setColor(colorFG);
        // The fill width is scaled from the inner width. For example, a 120 px bar at 50% gives
        // 116 * 50 / 100 = 58 px. The percentage is expected to be 0 to 100, so the fill stays
        // inside the frame.
        aGraphics.fillRect(ElneNia.sm_loadingBarLeft + 2, ElneNia.sm_loadingBarTop + 2, (ElneNia.sm_loadingBarWidth - 4) * ElneNia.smVars[1] / 100, ElneNia.sm_loadingBarHeight - 4);
    }

    /// <summary>
    /// Sets whether doDraw shows the extra loading bar, and at what percentage. This does nothing
    /// unless the feature flag is on. A repaint is asked for only when the bar is turned on.
    /// Turning it off waits for the next normal paint.
    /// </summary>
    public static void activateLoadingBar(bool newState, int percentage)
    {
        if (Statics.DRAW_ADDITIONAL_LOADING_BARS)
    {
            ElneNia.smLoadingBarActive = newState;
            ElneNia.smVars[1] = percentage;
            if (ElneNia.smLoadingBarActive)
                Toolkit.doRepaint();
        }
    }

    /// <summary>
    /// Clears the screen to white and centres image slot 0 if it was loaded. When USE_RSK_AS_EXIT
    /// is set, the soft keys are reset on each frame to show only key 5.
    /// </summary>
    private static void drawSplashScreen(javax.microedition.lcdui.Graphics aGraphics)
    {
        int  smScreenWidth   = Toolkit.getScreenWidth();
        int  smScreenHeight  = Toolkit.getScreenHeight();
        
        aGraphics.setColor(0xFFFFFF);
        aGraphics.fillRect(0, 0, smScreenWidth, smScreenHeight);
        
        if (ElneNia.smImage[0] != null)
            aGraphics.drawImage(ElneNia.smImage[0], (smScreenWidth >> 1), (smScreenHeight >> 1), javax.microedition.lcdui.Graphics.VCENTER | javax.microedition.lcdui.Graphics.HCENTER);
            
        if (Statics.USE_RSK_AS_EXIT)
        {
            Toolkit.removeAllSoftKeys();
            Toolkit.setSoftKey(5, 0);
        }
    }

    /// <summary>
    /// This screen uses image slot 2, which initLogo fills only when the operator splash is
    /// enabled. The null check covers the case where it is off.
    /// </summary>
    private static void drawOperatorSplashScreen(javax.microedition.lcdui.Graphics aGraphics)
    {
        int  smScreenWidth   = Toolkit.getScreenWidth();
        int  smScreenHeight  = Toolkit.getScreenHeight();
        
        aGraphics.setColor(0xFFFFFF);
        aGraphics.fillRect(0, 0, smScreenWidth, smScreenHeight);
        
        if (ElneNia.smImage[2] != null)
            aGraphics.drawImage(ElneNia.smImage[2], (smScreenWidth >> 1), (smScreenHeight >> 1), javax.microedition.lcdui.Graphics.VCENTER | javax.microedition.lcdui.Graphics.HCENTER);
    }
      
    /// <summary>
    /// With the graphical splash off, the menu at MENU_SPLASH is drawn instead, and the soft keys
    /// are left unchanged.
    /// </summary>
    private static void drawGameSplashScreen(javax.microedition.lcdui.Graphics aGraphics)
    {
        if (Statics.USE_GRAPHICAL_SPLASH_SCREEN)
    {
            int  smScreenWidth   = Toolkit.getScreenWidth();
            int  smScreenHeight  = Toolkit.getScreenHeight();

            aGraphics.setColor(0xFFFFFF);
            aGraphics.fillRect(0, 0, smScreenWidth, smScreenHeight);
        
            if (ElneNia.smImage[1] != null)
                aGraphics.drawImage(ElneNia.smImage[1], (smScreenWidth >> 1), (smScreenHeight >> 1), javax.microedition.lcdui.Graphics.VCENTER | javax.microedition.lcdui.Graphics.HCENTER);

            if (Statics.USE_RSK_AS_EXIT)
        {
                Toolkit.removeAllSoftKeys();
                Toolkit.setSoftKey(5, 0);
            }
        }
    else
    {
            ElneNia.smMenu[MENU_SPLASH].doDraw(aGraphics, 0, 0);
        }
    }

    /// <summary>
    /// Registers soft keys 0 to 14 with their text IDs, and gives key 9 an image as well. Keys 19
    /// and 24 are added only when the license manager, the trial feature and trial mode are all on.
    /// </summary>
    private static void initSoftKeys()
    {
        Toolkit.createSoftKey(0,  305, null, 0);
        Toolkit.createSoftKey(1,  304, null, 0);
        Toolkit.createSoftKey(2,  306, null, 0);
        Toolkit.createSoftKey(3,  307, null, 1);
        Toolkit.createSoftKey(4,  308, null, 1);
        Toolkit.createSoftKey(5,  309, null, 2);
        Toolkit.createSoftKey(6,  310, null, 3);
        Toolkit.createSoftKey(7,  311, null, 2);
        Toolkit.createSoftKey(8,  312, null, 4);
        Toolkit.createSoftKey(9,  313,
            Toolkit.getImage(65543),                2);
        Toolkit.createSoftKey(10, 314, null, 2);
        Toolkit.createSoftKey(11, 315, null, 2);
        Toolkit.createSoftKey(12, 317, null, 0);
        Toolkit.createSoftKey(13, 290, null, 2);
        Toolkit.createSoftKey(14, 318, null, 0);
        
        // Galrotro trial
        if (Statics.USE_LICENSE_MANAGER && Statics.USE_GALROTRO_TRIAL && ElneNia.sm_freeTrialMode)
    {
            Toolkit.createSoftKey(19, TextIDsVars.TID_GEN_SK_START, null, 0);
            Toolkit.createSoftKey(24, 291, null, 0);
        }
    }

    /// <summary>
    /// Loads the images that the splash methods draw. Slot 0 is always loaded, and slots 1 and 2
    /// only under their flags. Slots that are not loaded stay null, which drawSplashScreen,
    /// drawGameSplashScreen and drawOperatorSplashScreen check before drawing. This must run before
    /// those screens and before the preview tag is drawn.
    /// </summary>
    private static void initLogo()
    {
        if (Statics.PREVIEW)
        {
            ElneNia.smImagePreview = Toolkit.getImage(ResourceIDsVars.RID_GFX_PREVIEW_TAG);
        }


        ElneNia.smImage = new javax.microedition.lcdui.Image[ElneNia.NUM_IMAGES];
        ElneNia.smImage[0] = Toolkit.getImage(65540);

        if (Statics.USE_GRAPHICAL_SPLASH_SCREEN)
            ElneNia.smImage[1] = Toolkit.getImage(65547);

        if (Statics.ENABLE_OPERATOR_SPLASH)
            ElneNia.smImage[2] = Toolkit.getImage(ResourceIDsVars.RID_GFX_OPERATOR_LOGO);
    }

    /// <summary>
    /// Preloads sounds so they are ready before playback. The menu music is loaded first, then the
    /// effects, and each in-game track only under its flag. Nothing loads when USE_SOUND is off.
    /// </summary>
    private static void initMusic()
    {
        // Load all sounds
        if (Statics.USE_SOUND)
    {
            // Menu music
            Toolkit.preloadSound(65549);

            // SFX
            if (Statics.PLAY_SOUND_EFFECTS)
        {
                Toolkit.preloadSound(ResourceIDsVars.RID_SND_FX_BALL_BREAKS_BRICK);
                Toolkit.preloadSound(ResourceIDsVars.RID_SND_FX_BALL_HITS_PADDLE);
            }
            
            // In-game music
            if (Statics.PLAY_INGAME_MUSIC)
        {
                for (int i=0; i<GameEngine.INGAME_MUSIC_RIDS.Length; i++)
            {
                    Toolkit.preloadSound(GameEngine.INGAME_MUSIC_RIDS[i]);
        }
    }
        }
    }

    private static void initMenuGraphics()
    {
        // Any exception from sprite initialisation is swallowed, so the loads below still run.
        try
        {
            SpriteObject.initialize();
        }
        catch(java.lang.Exception e)
        {}

        // Menu logo
        if (Statics.USE_MENU_LOGO)
            ElneNia.sm_menuTitle = new SpriteObject(
                SpriteObject.loadAnimations(new int[] {328034}), 
                true);

        // Sound icon
        if (Statics.USE_SOUND_ICON)
            ElneNia.sm_menuSoundIcon = (javax.microedition.lcdui.Image) (Toolkit.getImage(65541));
        
        // Menu corners
        if (Statics.DRAW_MENU_CORNERS)
        {
            MenuObject.sm_lowerLeftCorner = new SpriteObject(
                SpriteObject.loadAnimations(new int[] {328054}), 
                false);

            MenuObject.sm_upperLeftCorner = new SpriteObject(
                SpriteObject.loadAnimations(new int[] {328053}), 
                false);

            MenuObject.sm_lowerRightCorner = new SpriteObject(
                SpriteObject.loadAnimations(new int[] {328050}), 
                false);

            MenuObject.sm_upperRightCorner = new SpriteObject(
                SpriteObject.loadAnimations(new int[] {328052}), 
                false);

            MenuObject.sm_lowerBorder = new SpriteObject(
                SpriteObject.loadAnimations(new int[] {328198}), 
                false);

            MenuObject.sm_upperBorder = new SpriteObject(
                SpriteObject.loadAnimations(new int[] {328200}), 
                false);
        }
        
        // Menu icons
        if (Statics.USE_MENU_ICONS)
        {
            // Each icon gets three animations: its own resource twice, then the shared resource at
            // index 5. MENU_ICON_RIDS must therefore hold at least six entries.
            ElneNia.sm_menuIcons = new SpriteObject[MENU_ICON_RIDS.Length];
            for (int i=0; i<ElneNia.sm_menuIcons.Length; i++)
            {
                ElneNia.sm_menuIcons[i] = new SpriteObject(
                    SpriteObject.loadAnimations(new int[] {MENU_ICON_RIDS[i], MENU_ICON_RIDS[i], MENU_ICON_RIDS[5]}),
                    false);
            }
        }

        if(USE_ACHIEVEMENTS)
        {
            // The empty and filled achievement sprites chosen in doDraw are created only when
            // achievements are used.
            smAchievementEmpty = new SpriteObject(
                SpriteObject.loadAnimations(new int[] {328208}), 
                true);

            smAchievement = new SpriteObject(
                SpriteObject.loadAnimations(new int[] {328210}), 
                true);
        }
    }
    private static void createClassicModeContinueMenu() 
    {
    	// Fills menu 28 with a continue item that shows sm_numOfContinues and a new-game item,
    	// then lays it out. sm_menuIcons must already be built with at least 12 entries. menuObj
    	// and smMenu[28] refer to the same menu.
    	MenuObject menuObj = smMenu[28];
		menuObj.setItemDvc(0, 0, Toolkit.replaceParameters(Toolkit.getText(TextIDsVars.TID_CLASSICMODE_CONTINUE), new java.lang.String[] { (java.lang.String)("" + sm_numOfContinues) }), sm_menuIcons[11], EVENT_CONTINUE_CLASSIC_MODE_GAME);
		smMenu[28].setItemDvc(1, 0, Toolkit.getText(252), sm_menuIcons[11], EVENT_NEW_CLASSIC_MODE_GAME);
		// The size is set after the items, so the layout includes the text that was just built.
		smMenu[28].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
    }
    
    /// <summary>
    /// Builds menu 20 with the difficulty items, a title, soft keys and a full-screen size.
    /// </summary>
    private static void createDifficultySelectionMenu()
    {
        smMenu[20].setScreen(0, 5, 0);
        smMenu[20].setTitleBar(Toolkit.getText(198), null, 1);
        
        // Item 0 is added only in game mode 1 with lives left. It is also left out when the
        // license manager, the trial feature and trial mode are all on at once. When item 0 is
        // absent, the list starts at slot 1.
        if (sm_currentGameMode == 1 && sm_ultimateModeLives > 0)
        {
            if (!Statics.USE_LICENSE_MANAGER || !Statics.USE_GALROTRO_TRIAL || !sm_freeTrialMode) 
            {
	            smMenu[20].setItemDvc(0, 0, Toolkit.getText(199), sm_menuIcons[1], EVENT_START_DIFFICULTY_START);
	        }
    	}

        smMenu[20].setItemDvc(1, 0, Toolkit.getText(200), sm_menuIcons[11], EVENT_START_DIFFICULTY_DIFFICULTY1);
        smMenu[20].setItemDvc(2, 0, Toolkit.getText(201), sm_menuIcons[11], EVENT_START_DIFFICULTY_DIFFICULTY2);
        smMenu[20].setItemDvc(3, 0, Toolkit.getText(202), sm_menuIcons[11], EVENT_START_DIFFICULTY_DIFFICULTY3);

        // The fourth difficulty is left out when REMOVE_EXPERT_DIFFICULTY is set. Soft key 5 is
        // always set, and soft key 0 only when REMOVE_SELECT_SOFTKEY is off.
        if(!Statics.REMOVE_EXPERT_DIFFICULTY)
            smMenu[20].setItemDvc(4, 0, Toolkit.getText(203), sm_menuIcons[11], EVENT_START_DIFFICULTY_DIFFICULTY4);
        
        if (!Statics.REMOVE_SELECT_SOFTKEY)
            smMenu[20].setSoftkey(0, 0);
            
        smMenu[20].setSoftkey(5, 1);
        smMenu[20].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
    }
}
