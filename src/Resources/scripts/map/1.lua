-- マップ1のスクリプト: マップトリガーに入ると、そのトリガーIDで TriggerIn が走る.
-- 場のコマンド (FieldScriptCommands): Choice / GetChoice で選ばせ, Blackjack で卓に着かせ, CameraMan で写真を撮らせる.
function TriggerIn(triggerId, param)
	if triggerId == 2 then
		-- カジノのディーラー: 遊ぶか聞き, 遊ぶならブラックジャックの卓に着かせる (選択肢の画面が閉じて場に戻るまで待つ).
		Choice("遊ぶ", "やめる")
		while GetChoice() < 0 do WaitMs(100) end
		if GetChoice() == 0 then
			while not Blackjack() do WaitMs(100) end
		end
		return
	end
	if triggerId == 3 then
		-- カメラマン: 写真を撮らせる.
		CameraMan()
		return
	end
	print("script: map 1 trigger " .. triggerId)
	Wait(1)
	print("script: map 1 trigger " .. triggerId .. " done")
end
